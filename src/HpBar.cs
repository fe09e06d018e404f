/*
 * Health bar UI: InitUI fills from empty and reveals the numbers once done, while RefreshUi sets
 * the numbers at once and animates the fill. Disabling hides the numbers until the next InitUI.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HpBar : MonoBehaviour
{
    public TextMeshProUGUI maxHpTMP;
    public TextMeshProUGUI nowHpTMP;
    public Image hpBar;

    public Tween InitUI(int maxHp, int nowHp)
    {
        hpBar.fillAmount = 0f;
        // The float cast avoids integer division: 7 of 10 gives fill 0.7 rather than 0; maxHp must
        // be above 0.
        return hpBar.DOFillAmount(nowHp / (float)maxHp, 0.5f).OnComplete(() =>
        {
            maxHpTMP.gameObject.SetActive(true);
            nowHpTMP.gameObject.SetActive(true);
            maxHpTMP.text = maxHp.ToString();
            nowHpTMP.text = nowHp.ToString();
        });
    }

    public Tween RefreshUi(int maxHp, int nowHp)
    {
        maxHpTMP.text = maxHp.ToString();
        nowHpTMP.text = nowHp.ToString();
        return hpBar.DOFillAmount(nowHp / (float)maxHp, 0.5f);
    }

    void OnDisable()
    {
        maxHpTMP.gameObject.SetActive(false);
        nowHpTMP.gameObject.SetActive(false);
    }


}
