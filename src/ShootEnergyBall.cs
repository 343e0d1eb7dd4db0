using UnityEngine;

public class ShootEnergyBall : MonoBehaviour
{
    private float _timer;
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        _timer += Time.deltaTime;
        // Fires one ball once more than 2 seconds have built up. The timer resets to zero, so the
        // time past 2 seconds is lost and the spacing drifts a little.
        if (_timer > 2)
        {
            GameFactory.CreateGameObject("Game/EnergyBall", transform.position);
            _timer = 0;
        }
    }
}
