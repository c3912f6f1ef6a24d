using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;                    // store an array of GameObject
    private int currentActiveObject = 0;            // store the current active GameObject
    public Text text;

    private void OnEnable()
    {
		text.text= objects[currentActiveObject].name;
     }

    /// <summary>
    /// Wraps from the last object to the first, and afterwards exactly one object is active. Both
    /// methods need a non-empty objects array.
    /// </summary>
    public void NextCamera()
    {
 		// deactivate the current object id and activate the next one
        int nextactiveobject = currentActiveObject >= objects.Length -1 ? 0 : currentActiveObject + 1;

        for(int i = 0; i < objects.Length; i++)
        {
			objects[i].SetActive(i == nextactiveobject);
        }
        currentActiveObject = nextactiveobject;
		text.text= objects[currentActiveObject].name;

    }
}
