/*
 * On a left mouse press while the cursor ray hits any collider, reparents the main camera under
 * _root and sets the Inertia component's refObject to _root.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    public Inertia inertia;

    [SerializeField]
    private Transform _root;

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                inertia.refObject = _root;
                Camera.main.transform.SetParent(_root);
            }
        }

    }
}
