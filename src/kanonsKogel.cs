/*
 * A bullet hitting an object tagged steenRol plays a rock sound, spawns an explosion, calls
 * shakeManager.Shake and deactivates itself, which leaves it reusable by the cannon's pool.
 */
using UnityEngine;

public class kanonsKogel : MonoBehaviour {

    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "steenRol"){
            gameController.ggc.sc.playSound(SoundId.rock);
            gameController.ggc.pc.spawnExplosion(this.gameObject.transform.position);
            shakeManager.Shake(0.025f, 0.1f);
            this.gameObject.SetActive(false);

        }
    }
}
