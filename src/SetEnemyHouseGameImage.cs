/*
 * At Start, shows the sprite stored in GameModel.EnemyHouseSprite and keeps the renderer's own
 * sprite if none is stored.
 */
using UnityEngine;

public class SetEnemyHouseGameImage : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _spriteRenderer;
    // Use this for initialization
    void Start()
    {
        if (GameModel.EnemyHouseSprite != null)
        {
            _spriteRenderer.sprite = GameModel.EnemyHouseSprite;
        }
    }
    
    void Update()
    {

    }
}
