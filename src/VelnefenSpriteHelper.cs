using UnityEngine;

public class VelnefenSpriteHelper : MonoBehaviour {
    private SpriteRenderer sprite;
    public Material mat;

    void Awake() {
        sprite = GetComponent<SpriteRenderer>();
        // Reading .material makes a per-renderer copy, so tinting never affects other sprites
        // sharing it.
        mat = sprite.material;
        mat.color = sprite.color;
    }

    void Update() {
        // Repeats every frame so animated sprite colour changes reach the material.
        mat.color = sprite.color;
    }

    void OnDestroy() {
        // The per-renderer copy made in Awake is not freed with the renderer.
        Destroy(mat);
    }
}
