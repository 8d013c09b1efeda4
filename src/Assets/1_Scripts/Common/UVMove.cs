/*
 * Scrolls a texture by adding speedX and speedY to a running offset every frame, set on the shared
 * material, so every object using that material scrolls together.
 */
using UnityEngine;
/// <summary>
/// UV滚动量
/// </summary>
public class UVMove : MonoBehaviour
{
    public float speedX = 0.5f;
    public float speedY;
    private float timeWentX;
    private float timeWentY;
    public string TexName = "_MainTex";

    void Start()
    {

    }
    void Update()
    {
        timeWentY += speedY;
        timeWentX += speedX;
        renderer.sharedMaterial.SetTextureOffset(TexName, new Vector2(timeWentX, timeWentY));
    }
}
