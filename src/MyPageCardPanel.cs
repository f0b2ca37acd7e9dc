using UnityEngine;

/// <summary>A panel of the home screen's card row (an event or arena card).</summary>
public class MyPageCardPanel : MonoBehaviour
{
}
