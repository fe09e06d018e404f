/*
 * Draggable card slot in the player's hand. Enabling it builds the card from its asset's prefab,
 * marks it as the player's with the slot's type, and records the resting position. Dropping it
 * beyond useDistance while DuelManager allows play commits it: play locks, the slot moves to
 * usePos, and the card goes to DuelManager to start the exchange, after which Back returns the
 * slot and unlocks play.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotController : MonoBehaviour, IPointerEnterHandler, IEndDragHandler, IPointerExitHandler, IDragHandler
{
    public float useDistance;
    Vector3 defaultPos;
    public Transform usePos;
    CardControllerBase card;

    /// <summary>
    /// True from commit until Back finishes; it blocks drags and keeps the card grey.
    /// </summary>
    public bool onUse;
    public Transform cardSlot;

    public CardSob cardSob;
    public CardType slotType;
    public Camera duelCamera;
    GameObject cardObject;

    Image image;
    void OnEnable()
    {
        Init();
        defaultPos = transform.localPosition;
    }

    void OnDisable()
    {
        // The card instance lives only while the slot is enabled; OnEnable builds a fresh one.
        Destroy(cardObject);
    }

    public void Init()
    {
        cardObject = Instantiate(cardSob.cardControllerPrefeb, cardSlot);
        cardObject.GetComponent<ShowCardUi>().ShowCard(cardSob);
        card = cardObject.GetComponent<CardControllerBase>();
        card.cardType = slotType;
        card.isBelongPlayer = true;
        image = cardObject.GetComponent<Image>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!onUse && DuelManager.instance.canPlay)
        {
            // The Vector2 cast drops z, placing the slot at world z 0.
            transform.position = (Vector2)duelCamera.ScreenToWorldPoint(Input.mousePosition);
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!onUse && DuelManager.instance.canPlay)
        {
            UesCheck();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one * 1.5f, 1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(Vector3.one, 1f);
    }


    void Update()
    {
        CardEffct();
    }

    void UesCheck()
    {
        // Measured locally: with useDistance 100, a drop 120 away commits and one 80 away snaps
        // back.
        if (Vector2.Distance(defaultPos, transform.localPosition) > useDistance && DuelManager.instance.canPlay)
        {
            Debug.Log("使用卡");
            // Locking before the one-second move keeps other slots from committing during the
            // flight.
            DuelManager.instance.canPlay = false;
            onUse = true;
            transform.DOMove(usePos.position, 1f).OnComplete(() =>
             {
                 // DuelManager gets the card and this slot only once the move completes, then
                 // starts the exchange.
                 DuelManager.instance.playerCard = card;
                 DuelManager.instance.slotController = this;
                 DuelManager.instance.StartDuelCard();
             });
        }
        else
        {
            Debug.Log("未使用");
            transform.localPosition = defaultPos;
        }
    }

    void CardEffct()
    {
        if (onUse)
        {
            image.color = Color.gray;
            return;
        }

        // White only while dragged far enough to commit, showing that release would play the card.
        if (Vector2.Distance(defaultPos, transform.localPosition) > useDistance && DuelManager.instance.canPlay)
        {
            image.color = Color.white;
        }
        else
        {
            image.color = Color.gray;
        }
    }

    public void Back()
    {
        transform.DOLocalMove(defaultPos, 1f).OnComplete(() =>
        {
            // Play unlocks only after the slot is back at rest.
            onUse = false;
            DuelManager.instance.canPlay = true;
        });
    }
}
