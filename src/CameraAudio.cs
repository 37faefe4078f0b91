/*
 * Only exposes the public SeaSound AudioSource field; it has no behaviour.
 */
using UnityEngine;

public class CameraAudio : MonoBehaviour
{
    [SerializeField] public AudioSource SeaSound;   
}
