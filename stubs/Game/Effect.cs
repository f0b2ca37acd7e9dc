// Stand-in for the game's effects (not the real effects system): one playing effect object.
using UnityEngine;

public class Effect : MonoBehaviour
{
    public void Play(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
