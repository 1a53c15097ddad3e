/*
 * Keeps the current gameplay cycle, a list of characters with their states. It loads the cycle
 * lazily from a prefs string on first access and writes it back as JSON in SaveCycle. When nothing
 * is saved, or when RefreshCycle runs, GetNewCycle takes the predefined cycle with the wanted
 * number, or else builds one from characters not already in the current cycle. The prefs wrapper
 * is created in LoadCycle, so CurrentGameplayCycle must be read before SaveCycle.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class CycleCharacterConfigHolder : ScriptableObject
{
    [Inject]
    CharacterConfigHolder _characterConfigHolder;

    [SerializeField]
    private List<GameplayCycle> _predefinedCycles;

    SerializedPrefsString _gameplayCycleSavedData;

    GameplayCycle _currentGameplayCycle;

    /// <summary>
    /// Default value of the prefs entry; finding it unchanged means no cycle has been saved.
    /// </summary>
    const string emptyCycleSavedData = "{}";

    public GameplayCycle CurrentGameplayCycle
    {
        get
        {
            if (_currentGameplayCycle == null)
            {
                LoadCycle();
            }
            return _currentGameplayCycle;
        }
    }
    public bool CurrentGameplayCycleComplete
    {
        get
        {
            // TrueForAll returns true on an empty list; NotCompleted, JustCompleted and
            // ExitWithoutFinish entries keep the cycle open.
            return CurrentGameplayCycle.CycleCharactersConfig.TrueForAll(obj => obj.State ==
            CycleCharacterConfigState.Completed || obj.State == CycleCharacterConfigState.PaidMoveOutFromStore);
        }
    }

    void LoadCycle()
    {
        if (_gameplayCycleSavedData == null)
        {
            _gameplayCycleSavedData = new SerializedPrefsString(StringExtensions.EncryptToBase64("Common.GameplayCycleData"), emptyCycleSavedData);
        }

        if (_gameplayCycleSavedData.Value == emptyCycleSavedData)
        {
            _currentGameplayCycle = GetNewCycle(0);
        }
        else
        {
            _currentGameplayCycle = JsonConvert.DeserializeObject<GameplayCycle>(_gameplayCycleSavedData.Value);
        }
    }

    public void SaveCycle()
    {
        _gameplayCycleSavedData.Value = JsonConvert.SerializeObject(_currentGameplayCycle);
    }

    GameplayCycle GetNewCycle(int cycleNumber)
    {
        // Predefined cycles take priority; their CycleNumber is matched against the requested
        // number, for example 0 on a fresh save.
        var newConfig = _predefinedCycles.Find(obj => obj.CycleNumber == cycleNumber);

        if (newConfig == null)
        {
            // The exclusion filters below read the current cycle, so it is loaded first if it is
            // not already set.
            if (_currentGameplayCycle == null)
            {
                LoadCycle();
            }

            var freeChar = _characterConfigHolder.CharactersConfigs.FindAll(obj =>
                   obj.BaseStatus == CharacterStatus.Free).FindAll(obj => (_currentGameplayCycle.CycleCharactersConfig.IsNullOrEmpty()
                   || !_currentGameplayCycle.CycleCharactersConfig.Any(obj2 => obj2.Character == obj.Character))).GetRandomItem();

            // Shuffles the eligible ad characters by a random sort key and keeps at most three.
            var adsChars = _characterConfigHolder.CharactersConfigs.FindAll(obj =>
                   obj.BaseStatus == CharacterStatus.Ads).FindAll(obj => (_currentGameplayCycle.CycleCharactersConfig.IsNullOrEmpty()
                   || !_currentGameplayCycle.CycleCharactersConfig.Any(obj2 => obj2.Character == obj.Character))).OrderBy(obj => UnityEngine.Random.Range(0f, 1f)).Take(3).ToList();

            var inappChar = _characterConfigHolder.CharactersConfigs.FindAll(obj =>
                   obj.BaseStatus == CharacterStatus.InApp).FindAll(obj => (_currentGameplayCycle.CycleCharactersConfig.IsNullOrEmpty()
                   || !_currentGameplayCycle.CycleCharactersConfig.Any(obj2 => obj2.Character == obj.Character))).GetRandomItem();

            List<CycleCharacterConfig> cycleConfig = new List<CycleCharacterConfig>();

            cycleConfig.Add(new CycleCharacterConfig(freeChar.Character));
            adsChars.ForEach(obj => cycleConfig.Add(new CycleCharacterConfig(obj.Character)));
            cycleConfig.Add(new CycleCharacterConfig(inappChar.Character));

            // The built list holds one free, up to three ad and one in-app character (five entries
            // when three ad characters qualify); the cycle number takes the constructor default of
            // 1.
            return new GameplayCycle(cycleConfig);
        }

        return newConfig;
    }

    public void RefreshCycle()
    {
        // The count of completed cycles selects the next predefined cycle; when none has that
        // number, a random cycle is built.
        _currentGameplayCycle = GetNewCycle(GameSettings.CompleteGameplayCycles);
    }
}

/// <summary>
/// Unity serializes this for the predefined list and Newtonsoft for the saved cycle; the
/// parameterless constructor serves deserialization.
/// </summary>
[Serializable]
public class GameplayCycle
{
    [SerializeField]
    [HideInInspector]
    [Newtonsoft.Json.JsonIgnore]
    string _name;

    [SerializeField]
    [Newtonsoft.Json.JsonProperty]
    List<CycleCharacterConfig> _cycleCharactersConfig;

    [SerializeField]
    [Newtonsoft.Json.JsonProperty]
    int _cycleNumber = 0;

    [SerializeField]
    [Newtonsoft.Json.JsonProperty]
    bool _shouldUnlockSomething;

    public GameplayCycle(List<CycleCharacterConfig> cycleCharactersConfig, int cycleNumber = 1)
    {
        _cycleCharactersConfig = cycleCharactersConfig;
        _cycleNumber = cycleNumber;
    }

    public GameplayCycle() { }

    [Newtonsoft.Json.JsonIgnore]
    public List<CycleCharacterConfig> CycleCharactersConfig => _cycleCharactersConfig;
    [Newtonsoft.Json.JsonIgnore]
    public int CycleNumber => _cycleNumber;
    [Newtonsoft.Json.JsonIgnore]
    public bool ShouldUnlockSomething { get => _shouldUnlockSomething; set => _shouldUnlockSomething = value; }
}
