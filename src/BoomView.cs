/*
 * Plays a pooled pop-and-despawn effect. Each call fires the shared hit particles at this object
 * and restarts a DOTween sequence. The sequence scales the object up, shakes the camera, holds,
 * optionally shows a reward, then shrinks the object and returns it to the "Status Effects" pool.
 * Explode and SmallExplode differ only in their peak and end scales.
 */
using UnityEngine;

using DG.Tweening;

using PathologicalGames;

public class BoomView : BumboElement
{
    /// <summary>
    /// Current sequence; it is killed with completion before a new one is built, so a re-trigger
    /// doesn't leave two scale sequences overlapping.
    /// </summary>
    Sequence animTween;

    public void Explode(int _reward = 0, bool _shake = false)
    {
        // true maps to shake strength 1 and false to 0.
        Explode(_reward, _shake ? 1f : 0f);
    }

    public void Explode(int _reward, float _shake)
    {
        app.view.hitParticles.Play(transform.position);

        animTween.Kill(true);
        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        gameObject.SetActive(true);

        animTween = DOTween.Sequence();

        // Timeline: grow to 1.25 over 0.1s, shake, settle to 1 over 0.05s, hold 0.35s, reward, pop
        // to 1.25, shrink to 0.2 over 0.025s, about 0.575s in all.
        animTween.Append(transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.1f).SetEase(Ease.OutQuad)).
            AppendCallback(() =>
            {
                app.controller.ShakeCamera(_shake, 0.5f);
            }).
            Append(transform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InOutQuad));

        animTween.AppendInterval(0.35f);

        if (_reward > 0)
        {
            animTween.AppendCallback(() =>
            {
                app.controller.ShowReward(_reward);
            });
        }

        animTween.Append(transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.05f).SetEase(Ease.InOutQuad)).
            Append(transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.025f).SetEase(Ease.InQuad)).
            AppendCallback(() =>
            {
                PoolManager.Pools["Status Effects"].Despawn(transform);
            });
    }

    public void SmallExplode(int _reward, float _shake)
    {
        app.view.hitParticles.Play(transform.position);

        animTween.Kill(true);
        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        gameObject.SetActive(true);

        animTween = DOTween.Sequence();

        animTween.Append(transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.1f).SetEase(Ease.OutQuad)).
            AppendCallback(() =>
            {
                app.controller.ShakeCamera(_shake, 0.5f);
            }).
            Append(transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.05f).SetEase(Ease.InOutQuad));

        animTween.AppendInterval(0.35f);

        if (_reward > 0)
        {
            animTween.AppendCallback(() =>
            {
                app.controller.ShowReward(_reward);
            });
        }

        animTween.Append(transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.05f).SetEase(Ease.InOutQuad)).
            Append(transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.025f).SetEase(Ease.InQuad)).
            AppendCallback(() =>
            {
                PoolManager.Pools["Status Effects"].Despawn(transform);
            });
    }
}
