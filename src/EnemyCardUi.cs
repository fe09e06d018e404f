/*
 * Shows an enemy's card and die roll on the UI. ShowCard activates the object and fills the frame,
 * icon, name and description from a CardSob. SetDice animates a roll before showing a face, and
 * hovering enlarges the card and fades in its description.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnemyCardUi : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public TextMeshProUGUI cardNameTMP;
    public TextMeshProUGUI cardDescribeTMP;
    public CanvasGroup CanvasDescribe;
    public Image frame;
    public List<Sprite> backFrame = new List<Sprite>();
    public Image image;
    public Image dice;
    public List<Sprite> diceAnime = new List<Sprite>();
    public List<Sprite> diceSprite = new List<Sprite>();

    public void ShowCard(CardSob cardSob)
    {
        this.gameObject.SetActive(true);
        // The card type's integer value indexes backFrame, so the sprite order must match the type
        // values.
        frame.sprite = this.backFrame[(int)cardSob.cardType];
        image.sprite = cardSob.icon;
        cardNameTMP.text = cardSob.cardName;
        cardDescribeTMP.text = cardSob.cardDescribe;
    }

    public void SetDice(int num)
    {
        // During the one-second shake, each update shows a random roll frame. On completion it
        // shows face num, which is 1-based: num 3 shows diceSprite[2].
        dice.transform.DOShakeRotation(1, 35, 35, 30, true).OnUpdate(() => { dice.sprite = diceAnime[Random.Range(0, diceAnime.Count)]; }).OnComplete(() => { dice.sprite = diceSprite[num - 1]; });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one * 1.5f, 1);
        CanvasDescribe.DOFade(1, 1.5f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one, 1);
        CanvasDescribe.DOFade(0, 1);
    }

    private void OnDisable()
    {
        this.gameObject.SetActive(false);
    }
}
