/*
 * Restarts particle effects on request. Other code sets one of the public flags, and the next
 * Update clears it and turns the matching effect object off and on again so its particles replay
 * from the start.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
	public bool flag_In;

	public bool flag_In2;

	public bool flag_Out;

	public bool flag_Win;

	[HideInInspector]
	private ParticleSystem Particle_In;

	[HideInInspector]
	private ParticleSystem Particle_In2;

	[HideInInspector]
	private ParticleSystem Particle_Out;

	[HideInInspector]
	private ParticleSystem Particle_Win;

	[HideInInspector]
	private ParticleSystem Particle_Win2;

	[SerializeField]
	private GameObject Effect_In;

	[SerializeField]
	private GameObject Effect_In2;

	[SerializeField]
	private GameObject Effect_Out;

	[SerializeField]
	private GameObject Effect_Win;

	[SerializeField]
	private GameObject Effect_Win2;

	private void Start()
	{
		// Each effect object is expected to carry a ParticleSystem; GetComponent returns null for
		// one that does not.
		this.Particle_In = this.Effect_In.GetComponent<ParticleSystem>();
		this.Particle_In2 = this.Effect_In2.GetComponent<ParticleSystem>();
		this.Particle_Out = this.Effect_Out.GetComponent<ParticleSystem>();
		this.Particle_Win = this.Effect_Win.GetComponent<ParticleSystem>();
		this.Particle_Win2 = this.Effect_Win2.GetComponent<ParticleSystem>();
	}

	private void Update()
	{
		// At most one flag is handled per frame, checked in the order In, In2, Out, Win, so flags
		// set together play on successive frames.
		if (this.flag_In)
		{
			this.flag_In = false;
			this.Effect_In.SetActive(false);
			this.Effect_In.SetActive(true);
			return;
		}
		if (this.flag_In2)
		{
			this.flag_In2 = false;
			this.Effect_In2.SetActive(false);
			this.Effect_In2.SetActive(true);
			return;
		}
		if (this.flag_Out)
		{
			this.flag_Out = false;
			this.Effect_Out.SetActive(false);
			this.Effect_Out.SetActive(true);
			return;
		}
		if (this.flag_Win)
		{
			this.flag_Win = false;
			this.Effect_Win.SetActive(false);
			this.Effect_Win.SetActive(true);
			// A win restarts both win effects in the same frame.
			this.Effect_Win2.SetActive(false);
			this.Effect_Win2.SetActive(true);
		}
	}
}
