/*
 * Describes one tank as an asset: base and gun sprites, their animator controllers, and the bullet
 * prefab it fires.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TankScriptable", menuName = "TankScriptable")]
public class TankScriptable : ScriptableObject
{
    public Sprite TankBase;
    public Sprite Gun;

    public RuntimeAnimatorController TankBaseAnim;
    public RuntimeAnimatorController TankGunAnim;
    public GameObject Bullet;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
