/*
 * Keeps a fixed pool of damage-number texts built in Start and reuses them in turn, so each
 * TakeDamageText call shows the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageValue : MonoBehaviour
{
    public GameObject DamageValuePref;
    public int countObg;
    public Transform NumberDamage;
    public TextDamageAnim[] TextDamageMass;
    public int numText;

    private void Start()
    {
        TextDamageMass = new TextDamageAnim[countObg];
        for (int i = 0; i < countObg; i++)
        {
            TextDamageMass[i] = Instantiate(DamageValuePref, NumberDamage).GetComponent<TextDamageAnim>();
            TextDamageMass[i].transform.parent = NumberDamage;
        }
    }

    public void TakeDamageText(string value, bool crit)
    {
        TextDamageMass[numText].ColorChange(crit);

        TextDamageMass[numText].gameObject.SetActive(true);
        TextDamageMass[numText].TextDamage.text = value;
        // Wraps round after the last slot: with countObg 3, calls use slots 0, 1, 2, 0,
        // overwriting the oldest text.
        numText += 1;
        if (numText >= countObg)
        {
            numText = 0;
        }
    }
}
