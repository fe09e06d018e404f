/*
 * Health and attribute state shared by both duel sides, where negative damage heals. The tween
 * overload flies a particle from a source to this duelist and applies damage only when it arrives.
 */
using DG.Tweening;
using UnityEngine;

public class DuelistBase : MonoBehaviour
{
    public GameObject hpTip;
    public HpBar hpBar;
    public int maxHp;
    public int nowHp;
    public int bravePoint;
    public int blessPoint;
    public int soberPoint;

    public void TakeDamage(int damage)
    {
        nowHp -= damage;
        // Keeps HP in 0..maxHp, so a heal of 5 at 8/10 stops at 10.
        nowHp = Mathf.Clamp(nowHp, 0, maxHp);
        hpBar.RefreshUi(maxHp, nowHp);
        // Spawns a floating tip for every change, zero included.
        Instantiate(hpTip, transform).GetComponent<HpTip>().SetHpTip(damage);
    }

    public void TakeDamage(int damage, GameObject particleEffect)
    {
        Instantiate(particleEffect, transform);
        TakeDamage(damage);
    }

    public Tween TakeDamage(int damage, GameObject particleEffect, Transform from , float duration = 1f)
    {
        var particle = Instantiate(particleEffect, from);
        return particle.transform.DOMove(transform.position, duration).OnComplete(() =>
        {
            TakeDamage(damage);
            particle.GetComponent<ParticleSystem>().Stop();
        });
    }
}
