/*
 * Gives a static access point for spawning the explosion particle prefab at a position. Each
 * spawned copy destroys itself after its start lifetime.
 */
using UnityEngine;

public class ParticleEffectHelper : MonoBehaviour {

	public static ParticleEffectHelper Instance;
	public ParticleSystem particleEffect;
	
	void Awake () 
	{
		if(Instance != null) 
		{
			Debug.LogError("Multiple instances of ParticleEffectHelper");
		}
		
		// A later instance logs an error but still replaces `Instance`.
		Instance = this;
	}
	
	public void Explosion(Vector3 position) 
	{
		instantiate(particleEffect, position);
	}
	
	private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position) 
	{
		ParticleSystem newParticleSystem = Instantiate(prefab, position, Quaternion.identity) as ParticleSystem;
		Destroy(newParticleSystem.gameObject, newParticleSystem.startLifetime);
		return newParticleSystem;
	}	
}
