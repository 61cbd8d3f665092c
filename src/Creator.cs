/*
 * Places the held building ahead of the point below pltr and consumes its item through
 * GameController. It then records the building with the _BUILDSAVER object and shrinks itself and
 * the creator button back to zero scale.
 */
using UnityEngine;

// Holds the building that UseItem handed over until its button places it.
public class Creator : MonoBehaviour
{
    public GameObject obj;
    public ItemType objtype;

    public void Create()
    {
        RaycastHit hit;
        Transform pltr = GameController.Instance.pltr;
        // Nothing changes unless the downward ray finds ground, so the building stays held and the
        // button stays visible.
        if (Physics.Raycast(pltr.position, Vector3.down, out hit))
        {
            obj.transform.position = hit.point + pltr.forward;
            GameController.Instance.ConsumeItem(objtype);
            GameObject.Find("_BUILDSAVER").GetComponent<BuildSaver>().AddBuild(objtype, obj.transform);
            obj = null;
            transform.localScale = Vector3.zero;
            GameController.Instance.btnCreator.transform.localScale = Vector3.zero;
        }
    }
}
