/*
 * Startup coroutine for the boot scene. It additively loads the persistent scene and waits for it
 * to finish. It then checks that PersistentRoot has an instance before asking its SceneLoader to
 * load the title scene in single mode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootManager : MonoBehaviour
{
    [SerializeField]
    private string persistentScene
        = "Persistent";

    private IEnumerator Start()
    {
        // Load Persistent scene
        yield return
            SceneManager.LoadSceneAsync(
                persistentScene,
                LoadSceneMode.Additive);

        // Verify runtime persistent services are available
        if (PersistentRoot.Instance == null)
        {
            // The coroutine ends here and the title scene is never requested.
            Debug.LogError(
                "PersistentRoot was not initialized.");

            yield break;
        }

        // Load Title scene
        PersistentRoot.Instance.SceneLoader.LoadScene(
            SceneType.Title,
            SceneLoadMode.Single);
    }
}
