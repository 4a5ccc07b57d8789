/*
 * Swaps between two fixed camera setups as colliders enter and leave this trigger. Entering moves
 * the camera and teleports the player to fixed world positions. Leaving restores the camera's
 * earlier pose and hides both text objects. Any collider sets this off, not only the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomExitTrigger : MonoBehaviour
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject cam;
    [SerializeField] private GameObject text1;
    [SerializeField] private GameObject text2;


    public void Start()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("ENTER");
        cam.transform.position = new Vector3(-1.7f, 0.8f, -31);
        cam.transform.eulerAngles = new Vector3(0, 0, 0);
        player.transform.position = new Vector3(-2.0f, 1f, -1.8f);
    }
    
    private void OnTriggerExit()
    {
        Debug.Log("LEAVE");
        cam.transform.position = new Vector3(-1.6f, 2.7f, -1.1f);
        cam.transform.eulerAngles = new Vector3(18, 0, 0);
        text1.SetActive(false);
        text2.SetActive(false);

    }
}
