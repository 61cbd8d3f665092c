using UnityEngine;

// The campfire's trigger: standing by it lets the player cook.
public class Fireplace : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        SetCook(other, true);
    }

    void OnTriggerExit(Collider other)
    {
        SetCook(other, false);
    }

    void SetCook(Collider other, bool on)
    {
        if (other.GetComponent<PlayerController>() != null)
        {
            GameController.Instance.canCook = on;
            GameController.Instance.CookButton.SetActive(on);
        }
    }
}
