using System;
using UnityEngine;

// Фанфары дмг/анимиаци я дмг/анимация сундука
public class Touch : MonoBehaviour
{
    public Animator AnimTouch; // Аниматор дмг(1 анимация)

    public AudioSource AudioSource;
    public AudioClip TouchAttack;
    public AudioClip TouchChest;
    // Трансформ анимации дмг
    public void TouchTransform(String type, Boolean Effects, Boolean AutoClicking)
    {
        // Определение и передачи позиции для анимации дмг(расположения рядом с позицией курсора). Определение начала анимации сундука
        if (!AutoClicking)
        {
            Vector2 mouseposition = Input.mousePosition;
            mouseposition = Camera.main.ScreenToWorldPoint(mouseposition);
            gameObject.transform.position = mouseposition;
        }
        else
        {
            gameObject.transform.position = new Vector2(0, 0);
        }
        // Переключатель вида анимации
        switch (type)
        {
            case "Attack":
                AnimTouch.SetTrigger("TouchAttack");
                if (Effects)
                {
                    AudioSource.clip = TouchAttack;
                    AudioSource.Play();
                }
                break;
            case "Chest":
                AnimTouch.SetTrigger("TouchChest");
                if (Effects)
                {
                    AudioSource.clip = TouchChest;
                    AudioSource.Play();
                }
                break;

        }
    }
}
