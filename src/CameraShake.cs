/*
 * A coroutine that, each frame for duration seconds, sets the local x and y to random values
 * within magnitude of zero (not around the starting point) while keeping z. It then restores the
 * original local position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public IEnumerator Shake(float duration, float magnitude)
    {
        Vector3 originalPos = transform.localPosition;

        float elapse = 0f;

        while (elapse < duration)
        {
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            transform.localPosition = new Vector3(x, y, originalPos.z);

            elapse += Time.deltaTime;

            yield return null;
        }

        transform.localPosition = originalPos;

    }
}
