/*
 * Groups camera, particle and button references so one Inspector field can hold them together.
 */
using UnityEngine;

[System.Serializable]
public class OtherObjects
{
	public RCC_Camera RccCamera;
	public ParticleSystem  attatchEffect;
	public GameObject attachButton;
	public ParticleSystem PointParticles;
}
