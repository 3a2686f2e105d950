using UnityEngine;

/// <summary>
/// Holds the coin particle system that StoreManager last played.
/// </summary>
public class ParticleAttractor : MonoBehaviour
{
	public ParticleSystem pSys;
}
