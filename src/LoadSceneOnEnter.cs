/*
 * Loads the named scene when any collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnEnter : MonoBehaviour
{
    [SerializeField] private string sceneName;


    private void OnTriggerEnter(Collider other)
    {
        SceneManager.LoadScene(sceneName);
    }
}
