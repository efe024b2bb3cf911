/*
 * Spins the object about Z at speed degrees per second.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    public int speed;

    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);  //绕Z轴旋转
    }
}
