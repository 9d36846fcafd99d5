/*
 * Keeps fixed pools of particle effects held in parallel lists and plays the first idle one on
 * request. Awake publishes the component as a static instance for other code to call. SetScale and
 * SetEffectColor set up every pooled system ahead of use. The ActiveEffect methods then move a
 * free system to a target transform, optionally swap its material by id, and play it. A request
 * that finds every system in its pool playing is dropped without showing anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectPool : MonoBehaviour
{
	/// <summary>
	/// Set by Awake, so it holds the last EffectPool to wake.
	/// </summary>
	public static EffectPool instance;

	[SerializeField]
	private List<GameObject> Obj_In;

	[SerializeField]
	private List<GameObject> Obj_In2;

	[SerializeField]
	private List<GameObject> Obj_Out;

	[SerializeField]
	private List<GameObject> Obj_Win2;

	/// <summary>
	/// Renderer, transform and particle lists are indexed together, so index i of each list must
	/// describe the same pooled effect.
	/// </summary>
	[SerializeField]
	private List<ParticleSystemRenderer> ParticleSystemRenderer_In;

	[SerializeField]
	private List<ParticleSystemRenderer> ParticleSystemRenderer_Out;

	[SerializeField]
	private List<ParticleSystemRenderer> ParticleSystemRenderer_Win2;

	[SerializeField]
	private List<ParticleSystem> Particle_In;

	[SerializeField]
	private List<ParticleSystem> Particle_In2;

	[SerializeField]
	private List<ParticleSystem> Particle_Out;

	[SerializeField]
	private List<ParticleSystem> Particle_Win;

	[SerializeField]
	private List<ParticleSystem> Particle_Win2;

	[SerializeField]
	private List<Transform> TrfEffectIn;

	[SerializeField]
	private List<Transform> TrfEffectIn2;

	[SerializeField]
	private List<Transform> TrfEffectOut;

	[SerializeField]
	private List<Transform> TrfEffectWin;

	[SerializeField]
	private List<Transform> TrfEffectWin2;

	[SerializeField]
	private Material noTron;

	[SerializeField]
	private Material diRaDots;

	[SerializeField]
	private Material atlas_big_modular_ADD;

	[SerializeField]
	private Material againIn;

	[SerializeField]
	private Material againOut;

	[SerializeField]
	private Material diVaoMix;

	[SerializeField]
	private Material diRaMix;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Scales every pooled effect relative to the given size; for scale 2, In becomes 1.5, In2 1.125,
    /// Out 0.75 and Win2 1.5.
    /// </summary>
    public void SetScale(float scale)
    {
        foreach(GameObject effect in Obj_In)
        {
            effect.transform.localScale = scale * 0.75f * Vector3.one;
        }

        foreach (GameObject effect in Obj_In2)
		{
			effect.transform.localScale = scale * 0.5625f * Vector3.one;
		}
		foreach (GameObject effect in Obj_Out)
		{
			effect.transform.localScale = scale * 0.375f * Vector3.one;
		}
		foreach (GameObject effect in Obj_Win2)
		{
			effect.transform.localScale = scale * 0.75f * Vector3.one;
		}
	}

	public void SetEffectColor(Color col)
	{
		// Every pooled system gets col as its start colour.
		foreach (ParticleSystem particle in Particle_In)
		{
			particle.startColor = col;
		}
		foreach (ParticleSystem particle in Particle_In2)
		{
			particle.startColor = col;
		}
		foreach (ParticleSystem particle in Particle_Out)
		{
			particle.startColor = col;
		}
		foreach (ParticleSystem particle in Particle_Win)
		{
			particle.startColor = col;
			// The module is a handle onto the particle system, so enabling it and setting its
			// colour through this local copy changes the system itself.
			ParticleSystem.ColorOverLifetimeModule colorOverLifetime = particle.colorOverLifetime;
			colorOverLifetime.enabled = true;
			// The gradient keeps col for the whole lifetime while alpha falls from 1 to 0, so win
			// particles fade out.
			Gradient gradient = new Gradient();
			gradient.SetKeys(new GradientColorKey[]
			{
					new GradientColorKey(col, 0f),
					new GradientColorKey(col, 1f)
			}, new GradientAlphaKey[]
			{
					new GradientAlphaKey(1f, 0f),
					new GradientAlphaKey(0f, 1f)
			});
			colorOverLifetime.color = gradient;
			particle.startColor = col;
			// Win particles start 0.08 s after play and Win2 particles 1.2 s after, so the second
			// burst follows the first.
			particle.startDelay = 0.08f;
		}
		foreach (ParticleSystem particle in Particle_Win2)
		{
			particle.startColor = col;
			ParticleSystem.ColorOverLifetimeModule colorOverLifetime = particle.colorOverLifetime;
			colorOverLifetime.enabled = true;
			Gradient gradient = new Gradient();
			gradient.SetKeys(new GradientColorKey[]
			{
					new GradientColorKey(col, 0f),
					new GradientColorKey(col, 1f)
			}, new GradientAlphaKey[]
			{
					new GradientAlphaKey(1f, 0f),
					new GradientAlphaKey(0f, 1f)
			});
			colorOverLifetime.color = gradient;
			particle.startColor = col;
			particle.startDelay = 1.2f;
		}
	}

	public void ActiveEffectIn(Transform trf, int id)
	{
		// A slot counts as free when its In system is not playing; the In2 system at the same
		// index is played with it without a check of its own.
		for (int i = 0; i < this.Particle_In.Count; i++)
		{
			if (!this.Particle_In[i].isPlaying)
			{
				// Ids 1, 2 and 3 pick a material; any other id keeps whatever material the slot
				// last used.
				if (id == 1)
				{
					this.ParticleSystemRenderer_In[i].material = this.noTron;
				}
				else if (id == 2)
				{
					this.ParticleSystemRenderer_In[i].material = this.againIn;
				}
				else if (id == 3)
				{
					this.ParticleSystemRenderer_In[i].material = this.diVaoMix;
				}
				// Both transforms at index i are moved, so TrfEffectIn, TrfEffectIn2, Particle_In2
				// and ParticleSystemRenderer_In need at least as many entries as Particle_In.
				this.TrfEffectIn[i].position = trf.position;
				this.Particle_In[i].Play();
				this.TrfEffectIn2[i].position = trf.position;
				this.Particle_In2[i].Play();
				return;
			}
		}
	}

	public void ActiveEffectOut(Transform trf, int id)
	{
		// Uses the same first-free search as ActiveEffectIn, with the Out materials.
		for (int i = 0; i < this.Particle_Out.Count; i++)
		{
			if (!this.Particle_Out[i].isPlaying)
			{
				if (id == 1)
				{
					this.ParticleSystemRenderer_Out[i].material = this.diRaDots;
				}
				else if (id == 2)
				{
					this.ParticleSystemRenderer_Out[i].material = this.againOut;
				}
				else if (id == 3)
				{
					this.ParticleSystemRenderer_Out[i].material = this.diRaMix;
				}
				this.TrfEffectOut[i].position = trf.position;
				this.Particle_Out[i].Play();
				return;
			}
		}
	}

	public void ActiveEffectWin(Transform trf)
	{
		// Win effects only move and play; their look comes from SetEffectColor.
		for (int i = 0; i < this.Particle_Win.Count; i++)
		{
			if (!this.Particle_Win[i].isPlaying)
			{
				this.TrfEffectWin[i].position = trf.position;
				this.Particle_Win[i].Play();
				return;
			}
		}
	}

	public void ActiveEffectWin2(Transform trf, int id)
	{
		for (int i = 0; i < this.Particle_Win2.Count; i++)
		{
			if (!this.Particle_Win2[i].isPlaying)
			{
				// Win2 uses the same three materials as Out for the same ids.
				if (id == 1)
				{
					this.ParticleSystemRenderer_Win2[i].material = this.diRaDots;
				}
				else if (id == 2)
				{
					this.ParticleSystemRenderer_Win2[i].material = this.againOut;
				}
				else if (id == 3)
				{
					this.ParticleSystemRenderer_Win2[i].material = this.diRaMix;
				}
				this.TrfEffectWin2[i].position = trf.position;
				this.Particle_Win2[i].Play();
				return;
			}
		}
	}
}
