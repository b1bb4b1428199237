/*
 * Exposes this object's world position as a Position property; its setter does nothing.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterfaceClickableButton : MonoBehaviour
{
    public Vector3 Position { get{ return transform.position; } private set { } }
}
