using System;
using UnityEngine;
/// <summary>
/// Анимация текста дмг
/// </summary>
public class TextDamageAnim : MonoBehaviour
{
    public UnityEngine.UI.Text TextDamage;

    // Деактивация объекта текста дмг
    public void DeactObj()
    {
        // Called at the end of the damage animation so the object can be reused instead of
        // destroyed.
        this.gameObject.SetActive(false);
    }

    // Опознавательные знаки критого удара
    public void ColorChange(Boolean crit)
    {
        // Crits are shown red and enlarged by half; the else branch resets both, since the text
        // object is reused.
        if (crit)
        {
            TextDamage.color = new Color32(255, 0, 0, 255);
            transform.localScale = new Vector3(1.5f, 1.5f);
        }
        else
        {
            TextDamage.color = new Color32(255, 255, 255, 255);
            transform.localScale = new Vector3(1, 1);
        }
    }
}
