/*
 * Shared charge counter shown in a text field: cards add points with Charge, and UesCharge drains
 * the whole total at once.
 */
using TMPro;
using UnityEngine;

public class ChargePool : MonoBehaviour
{
    public TextMeshProUGUI text;
    int chargePoint;
    void OnEnable()
    {
        // Resets to zero on every enable, so charge does not carry across activations.
        chargePoint = 0;
        RefreshUi();
    }
    public void Charge(int addPoint)
    {
        chargePoint += addPoint;
        RefreshUi();
    }
    void RefreshUi()
    {
        text.text = chargePoint.ToString();
    }

    public int UesCharge()
    {
        // A stored total of 7 returns 7 and leaves 0.
        int ch = chargePoint;
        chargePoint = 0;
        RefreshUi();
        return ch;
    }
}
