/*
 * Declares a MonoBehaviour component that has no members of its own.
 */
using UnityEngine;
using Wizard;

public class ViewSceneShortcut : MonoBehaviour
{}
