/*
 * Displays a card asset's icon and name on an image and a text label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShowCardUi : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI cardNameTMP;
    public void ShowCard(CardSob cardSob)
    {
        image.sprite = cardSob.icon;
        cardNameTMP.text = cardSob.cardName;
    }
}
