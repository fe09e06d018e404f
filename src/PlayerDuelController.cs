/*
 * Player side of a duel: StartDuel copies health and attribute points from persistent player data,
 * writes the points to labels and returns the HP bar fill tween. PlayerInAnime drives a dissolve
 * parameter from 0 to 1 over 3 seconds on a private material copy.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDuelController : DuelistBase
{
    public Player player;
    public TextMeshProUGUI bravePointTMP;
    public TextMeshProUGUI blessPointTMP;
    public TextMeshProUGUI soberPointTMP;

    public Image playerSprite;
    public Material dissolveM;

    void Awake()
    {
        Init();
    }
    public Tween StartDuel()
    {

        // Falls back to the Player singleton when none is assigned in the inspector.
        if (player == null)
        {
            player = Player.Instance;
        }

        maxHp = player.maxHp;
        nowHp = player.nowHp;
        bravePoint = player.bravePoint;
        blessPoint = player.blessPoint;
        soberPoint = player.soberPoint;
        InitUI();
        return hpBar.InitUI(maxHp, nowHp);
    }


    void InitUI()
    {
        bravePointTMP.text = bravePoint.ToString();
        blessPointTMP.text = blessPoint.ToString();
        soberPointTMP.text = soberPoint.ToString();
    }

    void Init()
    {
        // Swaps the shared asset for a per-object copy in Awake, so setting _Fade leaves the asset
        // and other users untouched.
        dissolveM = Instantiate(dissolveM);
    }

    public void PlayerInAnime()
    {

        playerSprite.material = dissolveM;
        dissolveM.SetFloat("_Fade", 0);
        float dissolveFill = 0f;
        DOTween.To(() =>
        {
            return dissolveFill;
        }
        , x =>
        {
            dissolveFill = x;
        }
        , 1f, 3f).OnUpdate(() =>
        {
            dissolveM.SetFloat("_Fade", dissolveFill);
        }).OnComplete(() =>
        {
            // Clearing the material returns the image to its default rendering after the dissolve.
            playerSprite.material = null;
        });
    }
}
