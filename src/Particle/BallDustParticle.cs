/*
 * Holds a static instance so other code can emit a burst of 30 dust particles from the assigned
 * emitter.
 */
using UnityEngine;

public class BallDustParticle : MonoBehaviour {
	public static BallDustParticle  instance;
	public  ParticleEmitter                 pe;
	public BallDustParticle () {}
	
	void                                    Awake(){
		instance = this;
	}
	
	public void                             emitDustEffect(){
		pe.Emit(30);
	}
}
