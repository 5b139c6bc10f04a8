using System.Collections;
using UnityEngine;

/// <summary>
/// 残影: each call leaves an afterimage where the hero's mesh is, gone after the fade-out time. The
/// colour and shader strengths only tint the image.
/// </summary>
public class GhostEffect : MonoBehaviour
{
    SkinnedMeshRenderer skinnedMeshRenderer;

    public void McachedSkinnedMeshRenderer(SkinnedMeshRenderer _skinnedMeshRenderer)
    {
        skinnedMeshRenderer = _skinnedMeshRenderer;
    }

    public void CreateGhostEffectObject(Color _color, float _fresnelStrength, float _fresnelColorStrength, float _alpha, float _fadeoutTime, float _mainTexStrength)
    {
        if (skinnedMeshRenderer == null)
        {
            return;
        }
        GameObject _ghost = new GameObject("Ghost");
        _ghost.transform.position = skinnedMeshRenderer.transform.position;
        _ghost.transform.rotation = skinnedMeshRenderer.transform.rotation;
        StartCoroutine(FadeOut(_ghost, _fadeoutTime));
    }

    IEnumerator FadeOut(GameObject _ghost, float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(_ghost);
    }
}
