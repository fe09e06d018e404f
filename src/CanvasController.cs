/*
 * Empty MonoBehaviour whose Start and Update do nothing, so attaching it adds no behavior.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class CanvasController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
