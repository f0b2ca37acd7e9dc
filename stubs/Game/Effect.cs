// Stand-in for the game's effects (not the real effects system): one playing effect object.
using UnityEngine;

public class Effect : MonoBehaviour
{
    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
