/*
 * Start copies the inspector flag into static localTest for other code to read.
 */
using UnityEngine;

public class TestLocal : MonoBehaviour
{
    [SerializeField]
    bool localTestFlag;
    public static bool localTest;

    void Start()
    {
        localTest = localTestFlag;
    }
}
