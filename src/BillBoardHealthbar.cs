using UnityEngine;

/// <summary>
/// Turns the bar every frame so it faces the same way as the main camera, with the camera's up as
/// its up.
/// </summary>
public class BillBoardHealthbar : MonoBehaviour
{
    private Camera m_Camera;

    // Start is called before the first frame update
    void Start()
    {
        // Camera.main is cached once, so a later switch of main camera is not seen.
        m_Camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
        m_Camera.transform.rotation * Vector3.up);
    }
}
