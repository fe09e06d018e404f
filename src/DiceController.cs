/*
 * Animates a die: RollDice jumps it in place while flashing random rolling sprites, then settles
 * on the face for dicePoint.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DiceController : MonoBehaviour
{
    public int dicePoint;
    public List<Sprite> diceSprite = new List<Sprite>();
    public List<Sprite> moveAnime = new List<Sprite>();

    public Image image;
    public Tween RollDice()
    {

        return transform.DOJump(transform.position, 1f, 3, 2f).OnUpdate(() =>
        {
            image.sprite = moveAnime[Random.Range(0, moveAnime.Count)];
        }).OnComplete(() =>
        {
            // The list is indexed from 0, so dicePoint 1 shows diceSprite[0]; dicePoint must lie
            // in 1..Count when the jump ends.
            image.sprite = diceSprite[dicePoint - 1];
        });
    }
}
