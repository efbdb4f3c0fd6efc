/*
 * Tracks an enemy's life from 100; ApplyDamage subtracts each hit and, at zero or below, untags
 * the object, sends gotEnemyDIE to it and notifies the GameController.
 */
using UnityEngine;

public class BBEnemyDamageControl : MonoBehaviour {
    GameObject mainController;

    [HideInInspector]
    public float currentLife = 100;
    void Start () {
        // Used unchecked in ApplyDamage, so a fatal hit needs Start to have run and a
        // GameController-tagged object.
        mainController = GameObject.FindGameObjectWithTag("GameController");
    }
    
    void OnCollisionEnter(Collision collision)
    {
    }

    void ApplyDamage(float _damage)
    {
        Debug.Log("enemy ApplyDamage : " + _damage);
        currentLife = currentLife - _damage;
        if (currentLife <= 0)
        {
            gameObject.tag = "Untagged";
            SendMessage("gotEnemyDIE", SendMessageOptions.DontRequireReceiver);
            mainController.SendMessage("gotEnemyDieOnGameController", gameObject.name, SendMessageOptions.DontRequireReceiver);     
        }
    }

}
