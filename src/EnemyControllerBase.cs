/*
 * Enemy duelist that loads stats, name and portrait from an EnemySob and plays its cards at
 * random. Init builds a single sequence that dissolves the portrait in, fades in the name and then
 * fills the HP bar, and returns it so callers can wait on it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyControllerBase : DuelistBase
{
    public EnemySob enemySob;
    public EnemyCardUi enemyCardUi;
    public Image enemyImage;

    public CanvasGroup nameCanvase;
    public TextMeshProUGUI nameTMP;


    public Tween Init(EnemySob enemySob)
    {
        this.enemySob = enemySob;
        maxHp = enemySob.maxHP;
        nowHp = enemySob.nowHP;
        bravePoint = enemySob.bravePoint;
        blessPoint = enemySob.blessPoint;
        soberPoint = enemySob.soberPoint;
        nameTMP.text = enemySob.enemyName;
        nameTMP.gameObject.SetActive(true);
        enemyImage.sprite = enemySob.sprite;
        var sequence = DOTween.Sequence();
        sequence.Append(ShaderPlayer.Instance.PlayDissolveShader(enemyImage, 1f, 3f));
        sequence.Append(nameCanvase.DOFade(1f, 1f));
        sequence.Append(hpBar.InitUI(maxHp, nowHp));
        return sequence;
    }
    public CardControllerBase GetCard()
    {
        // Each call picks uniformly among the asset's cards and returns that asset's shared
        // controller, not a new instance; the card list must not be empty.
        int randomIndex = Random.Range(0, enemySob.cardSobs.Count);
        enemyCardUi.ShowCard(enemySob.cardSobs[randomIndex]);
        return enemySob.cardSobs[randomIndex].cardController;
    }

    void OnDisable()
    {
        // Hides the name again so the next Init fades it in from invisible.
        nameCanvase.alpha = 0f;
        nameTMP.gameObject.SetActive(false);
    }


}
