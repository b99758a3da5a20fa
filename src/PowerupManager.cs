/*
 * Lazily created singleton that tracks active powerups by activation time and turns their effects
 * on and off. Each PowerupEffect subclass exported by the calling assembly is instantiated once
 * and looked up by type. Effects are reference-counted: an effect starts when the first powerup
 * holds it and ends when the last one releases it. A hidden persistent GameObject runs the
 * coroutines. A per-frame loop, started on game start, expires timed powerups and sets the blink
 * flags. Game-state events reset the powerups or end those marked to end on a crash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PowerupManager
{
	private static PowerupManager _instance;

	private PowerupManagerSettings _settings;

	private EmptyBehaviour _coroutineRunner;
	private AudioSource _audioSource;
	private Coroutine _updateCoroutine;
	private Coroutine _activateBlinkCoroutine;

	/// <summary>
	/// Initialized with empty handlers so they can be raised without null checks.
	/// </summary>
	public event Action<Powerup>
		PowerupActivated = activateDummy,
		PowerupDeactivated = deactivateDummy;

	static void activateDummy (Powerup a) { }
	static void deactivateDummy (Powerup a) { }

	private Dictionary<Type, PowerupEffect> _effects = new Dictionary<Type, PowerupEffect>();
	/// <summary>
	/// Presence means active; the value is the Time.time of the latest activation.
	/// </summary>
	private Dictionary<Powerup, float> _powerupActivationTime = new Dictionary<Powerup, float>();
	/// <summary>
	/// Holder count per effect; an effect absent from this map is held by no powerup.
	/// </summary>
	private Dictionary<PowerupEffect, int> _countOfPowerupsHoldsEffect = new Dictionary<PowerupEffect, int>();

	public PowerupManager ()
	{
		_settings = SRResources.Powerups.PowerupManagerSettings.Load();

		GameStateEvents.Instance.LevelRestarted += Reset;
		GameStateEvents.Instance.GameStarted += Start;
		GameStateEvents.Instance.GameOver += GameOver;
		GameStateEvents.Instance.Crashed += Crashed;
		CreateCoroutineRunner();
		_audioSource = _coroutineRunner.gameObject.AddComponent<AudioSource>();
		_audioSource.outputAudioMixerGroup = _settings.AudioMixer;

		PopulateDictionaries();

		Reset();
	}

	public static PowerupManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PowerupManager();
			}
			return _instance;
		}
	}

	public bool ShouldBlink { get; private set; }
	public Color BlinkColor { get; set; }

	/// <summary>
	/// GameOver first deactivates powerups marked EndOnCrash with events. The remaining entries are
	/// then dropped without events and every effect is reset.
	/// </summary>
	private void Reset ()
	{
		GameOver(string.Empty);

		_powerupActivationTime.Clear();

		foreach (var effect in _effects.Values)
		{
			effect.Reset();
		}
		_countOfPowerupsHoldsEffect.Clear();

		if (_updateCoroutine != null)
		{
			_coroutineRunner.StopCoroutine(_updateCoroutine);
		}

		ShouldBlink = false;
	}

	private void Start ()
	{
		_updateCoroutine = _coroutineRunner.StartCoroutine(Update());
	}

	private void Crashed ()
	{
		if (_activateBlinkCoroutine != null)
		{
			_coroutineRunner.StopCoroutine(_activateBlinkCoroutine);
		}

		// Copied to a list because DeactivatePowerup removes keys during the loop.
		var activePowerps = _powerupActivationTime.Keys.ToList();
		foreach (var powerup in activePowerps)
		{
			if (powerup.EndOnCrash)
			{
				DeactivatePowerup(powerup);
			}
		}
	}

	private void GameOver (string reason)
	{
		Crashed();

		if (_updateCoroutine != null)
		{
			_coroutineRunner.StopCoroutine(_updateCoroutine);
		}

		ShouldBlink = false;
	}

	private IEnumerator Update ()
	{
		while (true)
		{
			var blink = false;

			var powerups = _powerupActivationTime.Keys.ToList();
			foreach (var powerup in powerups)
			{
				var activationTime = _powerupActivationTime[powerup];

				// infinite effect
				if (powerup.TimeLength < 0)
				{
					continue;
				}

				// For example, TimeLength 10, activated at 3, with Time.time at 11.5 leaves 1.5
				// seconds. Under DeactivateBlinkTime it blinks in the colour of the last such
				// powerup visited.
				float remainingTime = powerup.TimeLength - (Time.time - activationTime);

				var shouldBlink = remainingTime < _settings.DeactivateBlinkTime;
				blink |= shouldBlink;
				if (shouldBlink)
				{
					BlinkColor = powerup.BlinkColor;
				}

				if (remainingTime <= 0)
				{
					DeactivatePowerup(powerup);
				}
			}

			ShouldBlink = blink;

			yield return null;
		}
	}

	public void ActivatePowerup (Powerup powerup)
	{
		// Reactivating an active powerup only refreshes its time, with no event, no activation
		// blink and no second effect hold.
		bool restart = _powerupActivationTime.ContainsKey(powerup);

		DeactivateConflictPowerups(powerup);
		_powerupActivationTime[powerup] = Time.time;
		
		if (!restart)
		{
			PowerupActivated(powerup);

			_activateBlinkCoroutine = _coroutineRunner.StartCoroutine(ActivationBlink(powerup));

			ActivateEffects(powerup);
		}

		// A zero TimeLength makes the powerup instant: its event and effects fire and are released
		// in the same call.
		if (powerup.TimeLength == 0)
		{
			DeactivatePowerup(powerup);
		}
	}


	private IEnumerator ActivationBlink (Powerup powerup)
	{
		float startTime = Time.time;
		// Resuming at end of frame sets the flag again after Update's per-frame write, so blinking
		// holds for ActivateBlinkTime seconds.
		while (startTime + _settings.ActivateBlinkTime > Time.time)
		{
			yield return new WaitForEndOfFrame();
			ShouldBlink = true;
			BlinkColor = powerup.BlinkColor;
		}
	}

	private void DeactivatePowerup (Powerup powerup)
	{
		// An inactive powerup holds no effects, so only an active one releases them.
		if (_powerupActivationTime.Remove(powerup))
			DeactivateEffects(powerup);

		// Raised even when the powerup was not active, such as for each listed conflict.
		PowerupDeactivated(powerup);
	}

	private void DeactivateConflictPowerups (Powerup powerup)
	{
		foreach (var conflictPowerup in powerup.ConflictWith)
		{
			// Skipping itself matters. The restart flag is already computed, so deactivating the
			// powerup here would release its effects without holding them again.
			if (powerup != conflictPowerup)
			{
				DeactivatePowerup(conflictPowerup);
			}
		}

		foreach (var conflictGroup in powerup.ConflictWithGroup)
		{
			foreach (var conflictPowerup in conflictGroup.Powerups)
			{
				if (powerup != conflictPowerup)
				{
					DeactivatePowerup(conflictPowerup);
				}
			}
		}
	}

	private void ActivateEffects (Powerup powerup)
	{
		foreach (var powerupEffectReference in powerup.Effects)
		{
			PowerupEffect effect = _effects[powerupEffectReference];

			// With two powerups sharing an effect, the first activation starts it (0 to 1) and the
			// second only counts (1 to 2).
			int countOfHolders = _countOfPowerupsHoldsEffect.GetValueOrDefault(effect, 0);
			_countOfPowerupsHoldsEffect[effect] = countOfHolders + 1;

			if (countOfHolders == 0)
			{
				effect.Start();
			}
		}
	}

	private void DeactivateEffects (Powerup powerup)
	{
		foreach (var powerupEffectReference in powerup.Effects)
		{
			PowerupEffect effect = _effects[powerupEffectReference];

			int countOfHolders = _countOfPowerupsHoldsEffect.GetValueOrDefault(effect, 0);

			// A count of 2 drops to 1 and the effect keeps running. A count of 1 removes the entry
			// and ends the effect, and 0 does nothing.
			if (countOfHolders > 1)
			{
				_countOfPowerupsHoldsEffect[effect] = countOfHolders - 1;
			}
			else if (countOfHolders == 1)
			{
				_countOfPowerupsHoldsEffect.Remove(effect);
				effect.End();
			}
		}
	}

	public bool IsPowerupActive (Powerup powerup)
	{
		return _powerupActivationTime.ContainsKey(powerup);
	}

	public float PowerupActivationTime (Powerup powerup)
	{
		// Returns 0 for inactive powerups.
		return _powerupActivationTime.GetValueOrDefault(powerup, 0f);
	}

	public T GetPowerupEffect<T> () where T : PowerupEffect
	{
		return GetPowerupEffect(typeof(T)) as T;
	}

	public PowerupEffect GetPowerupEffect (Type effectType)
	{
		// Yields null for unknown types; the generic overload's as-cast also gives null on a type
		// mismatch.
		return _effects.GetValueOrDefault(effectType, null);
	}

	private void PopulateDictionaries ()
	{
		// Activator.CreateInstance needs a public parameterless constructor on each subclass
		// found.
		var allTypes = Assembly.GetCallingAssembly().GetExportedTypes();

		var effectTypes = allTypes.Where(assemblyType => assemblyType.IsSubclassOf(typeof(PowerupEffect))).ToArray();

		foreach (var effectType in effectTypes)
		{
			_effects.Add(effectType, Activator.CreateInstance(effectType) as PowerupEffect);
		}
	}

	private void CreateCoroutineRunner ()
	{
		_coroutineRunner = new GameObject("PowerupCoroutineRunner").AddComponent<EmptyBehaviour>();
		GameObject.DontDestroyOnLoad(_coroutineRunner.gameObject);
		// DontDestroyOnLoad keeps the coroutines running across scene loads, and HideAndDontSave
		// keeps the runner out of the hierarchy and out of scene saves.
		_coroutineRunner.gameObject.hideFlags = HideFlags.HideAndDontSave;
	}
}
