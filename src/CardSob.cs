/*
 * Defines the three card types and a card asset that holds display data plus the controller and
 * prefab used to play the card.
 */
using UnityEngine;

public enum CardType
{
    勇气,
    祝福,
    冷静
}

[CreateAssetMenu(fileName = "新卡牌", menuName = "卡牌")]
public class CardSob : ScriptableObject
{
    [Header("卡牌的类型")]
    public CardType cardType;
    [Header("卡牌的名字")]
    public string cardName;
    [Header("卡牌的Icon")]
    public Sprite icon;
    [Header("卡牌的描述")]
    [Multiline(10)]
    public string cardDescribe;

    public CardControllerBase cardController;

    /// <summary>
    /// SlotController instantiates this prefab for the player, while enemies use cardController
    /// directly.
    /// </summary>
    public GameObject cardControllerPrefeb;

}
