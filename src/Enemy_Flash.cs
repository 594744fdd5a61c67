/*
 * Swaps the sprite to a bright material when a bullet particle hits, and Update swaps back to
 * material1 once time seconds pass with no further hit.
 */
using UnityEngine;

public class Enemy_Flash : MonoBehaviour {

    SpriteRenderer render;

    /// <summary>
    /// Set on a hit so the default material is restored once, not every frame.
    /// </summary>
    bool executou;

    float timeNormalize;

    [Tooltip("Material padrão quando não estiver tomando dano, por padrão é Sprites_Default.")]
    public Material material1;

    [Tooltip("Material que vai clarear objeto quando estiver tomando dano.")]
    public Material material2;

    [Tooltip("Tempo para voltar ao normal.")]
    public float time = 0.15f;

    // Use this for initialization
    void Start() {
        render = GetComponent<SpriteRenderer>();
    }

    void OnParticleCollision(GameObject col) {
        if (col.tag == "Bullet") {
            executou = true;
            render.material = material2;
            timeNormalize = time;
        }

    }

    void Update() {
        if (timeNormalize > 0) {
            timeNormalize -= Time.deltaTime;
        }

        if (timeNormalize <= 0 && executou == true) {
            render.material = material1;
            executou = false;
        }
    }

}
