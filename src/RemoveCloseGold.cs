/*
 * On start, destroys every registered gold pile within _goldDist of this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveCloseGold : MonoBehaviour
{
    [SerializeField]
    private float _goldDist = 5f;
    // Start is called before the first frame update
    void Start()
    {
        // Iterates a copy because DestroyGold removes the pile from GameModel.GoldResources, which
        // would break enumeration of the live list.
        foreach (var gold in new List<GoldResource>(GameModel.GoldResources))
        {
            var dist = Vector3.Distance(transform.position, gold.transform.position);

            if (dist < _goldDist)
            {
                gold.DestroyGold();
            }
        }
    }


}
