/*
 * Builds a new black SpriteRenderer object whose starting alpha depends on the given state, and
 * keeps that renderer on the FadeScreen component it returns. FadeInOut then runs a coroutine that
 * fades the alpha to 1 with DOTween, waits for the hold time, and fades it back to 0. FadeEvent is
 * raised after each step, in the order VISIBLE, CROSSED, INVISIBLE. The screen must be made
 * through CreateFadeScreen, because the coroutine tweens the stored renderer.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace EduUtils.Visual.FadeScreen
{
    /// <summary>
    /// A black full-screen sprite that fades in and out to hide scene changes.
    /// </summary>
    public class FadeScreen : MonoBehaviour
    {
        public event FadeScreenEvent FadeEvent;

        private SpriteRenderer _renderer;

        public static FadeScreen CreateFadeScreen(FadeState start, string sortingLayerName)
        {
            GameObject screen = new GameObject("FadeScreen");
            screen.transform.localScale = new Vector3(100, 100, 1);
            SpriteRenderer spriteRenderer = screen.AddComponent<SpriteRenderer>();
            // Every start state other than INVISIBLE begins fully opaque, and that includes
            // CROSSED.
            spriteRenderer.color = new Color(0, 0, 0, start == FadeState.INVISIBLE ? 0 : 1);
            spriteRenderer.sortingLayerName = sortingLayerName;
            FadeScreen fadeScreen = screen.AddComponent<FadeScreen>();
            fadeScreen._renderer = spriteRenderer;
            return fadeScreen;
        }

        /// <summary>
        /// Fades in (VISIBLE), holds (CROSSED), fades out (INVISIBLE).
        /// </summary>
        public void FadeInOut(float fadeTime, float holdTime)
        {
            StartCoroutine(DoFadeInOut(fadeTime, holdTime));
        }

        private IEnumerator DoFadeInOut(float fadeTime, float holdTime)
        {
            yield return _renderer.DOFade(1, fadeTime).WaitForCompletion();
            Raise(FadeState.VISIBLE);
            yield return new WaitForSeconds(holdTime);
            Raise(FadeState.CROSSED);
            yield return _renderer.DOFade(0, fadeTime).WaitForCompletion();
            Raise(FadeState.INVISIBLE);
        }

        private void Raise(FadeState state)
        {
            if (FadeEvent != null)
            {
                FadeEvent(this, state);
            }
        }
    }
}
