/*
 * When the Hero enters this trigger, loads the timeline scene, empties the static inventory and
 * removes the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class finishTutorial : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Hero")
        {
            SceneManager.LoadScene("timeline");
            Player.inventory.Clear();
            Destroy(gameObject);
        }
    }
}
