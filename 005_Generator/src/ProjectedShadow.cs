using UnityEngine;

public class ProjectedShadow : MonoBehaviour
{
    private Projector projection;
    private Quaternion rot;

    public Transform parent;

    public int currentFrame;

    public Texture2D[] textures = new Texture2D[90];
    public Material[] materials = new Material[2];

    private void Start()
    {
        projection = GetComponent<Projector>();
        rot = projection.transform.rotation;
    }

    private void Update()
    {
        // Maps parent yaw 0–360 onto 0–90, one unit per 4 degrees. For example, yaw 181 gives y
        // 45.25, dif 0.25, a -1 degree projector offset and frame 45; yaw 359 rounds to 90, which is
        // frame 0 again.
        float y = 90f * (parent.eulerAngles.y / 360f);
        float dif = y - Mathf.Floor(y);
        projection.transform.rotation = Quaternion.Euler(rot.eulerAngles + new Vector3(0f, -4f * (dif), 0f));
        currentFrame = Mathf.RoundToInt(y) % 90;
        projection.material.SetTexture("_ShadowTex", this.textures[currentFrame]);
    }
}
