/*
 * Holds global game state as static properties. The selected character and the start shelf
 * category live only in memory, so they return to Shurup and Bread on each launch. The four cycle
 * counters are persisted through SerializedPrefsInt under Base64-encrypted keys, each defaulting
 * to 0. Each prefs wrapper is created lazily by whichever accessor, get or set, runs first.
 */
using Shopping.Categories;
using Shopping.Products;
using Shopping.ShoppingList;

public class GameSettings
{
    #region Character
    private static CharacterID _character = CharacterID.Shurup;
    public static CharacterID Character { get { return _character; } set { _character = value; } }
    #endregion

    #region Category
    private static CategoryIDs _startShelfCategory = CategoryIDs.Bread;
    public static CategoryIDs StartShelfCategory { get { return _startShelfCategory; } set { _startShelfCategory = value; } }
    #endregion

    #region Cycles
    /// <summary>
    /// Changing any of these key strings detaches the property from values already saved under the
    /// old key.
    /// </summary>
    private static SerializedPrefsInt _completedGameplayCycles;
    private const string _completedGameplayCyclesPrefsName = "Common.CompleteGameCycles"; 
    public static int CompleteGameplayCycles { get
        {
            if(_completedGameplayCycles == null)
                _completedGameplayCycles = new SerializedPrefsInt(_completedGameplayCyclesPrefsName.EncryptToBase64(), 0);
            return _completedGameplayCycles.Value;
        }
        set
        {
            if (_completedGameplayCycles == null)
                _completedGameplayCycles = new SerializedPrefsInt(_completedGameplayCyclesPrefsName.EncryptToBase64(), 0);
            _completedGameplayCycles.Value = value;
        }
    }
    private static SerializedPrefsInt _completedShoppingCycles;
    private const string _completedShoppingCyclesPrefsName = "Common.CompletedShoppingCycles"; 
    public static int CompleteShoppingCycles { get
        {
            if(_completedShoppingCycles == null)
                _completedShoppingCycles = new SerializedPrefsInt(_completedShoppingCyclesPrefsName.EncryptToBase64(), 0);
            return _completedShoppingCycles.Value;
        }
        set
        {
            if (_completedShoppingCycles == null)
                _completedShoppingCycles = new SerializedPrefsInt(_completedShoppingCyclesPrefsName.EncryptToBase64(), 0);
            _completedShoppingCycles.Value = value;
        }
    }
    private static SerializedPrefsInt _lastVoteShowShoppingCycle;
    /// <summary>
    /// This key differs from the completed-shopping-cycles key by a single letter, yet the two
    /// remain separate stored entries.
    /// </summary>
    private const string _lastVoteShowShoppingCyclePrefsName = "Common.CompleteShoppingCycles";
    public static int LastVoteShowShoppingCycle
    {
        get
        {
            if (_lastVoteShowShoppingCycle == null)
                _lastVoteShowShoppingCycle = new SerializedPrefsInt(_lastVoteShowShoppingCyclePrefsName.EncryptToBase64(), 0);
            return _lastVoteShowShoppingCycle.Value;
        }
        set
        {
            if (_lastVoteShowShoppingCycle == null)
                _lastVoteShowShoppingCycle = new SerializedPrefsInt(_lastVoteShowShoppingCyclePrefsName.EncryptToBase64(), 0);
            _lastVoteShowShoppingCycle.Value = value;
        }
    }
    private static SerializedPrefsInt _lastPushShowShoppingCycle;
    private const string _lastPushShowShoppingCyclePrefsName = "Common.LastPushShowShoppingCycle";
    public static int LastPushShowShoppingCycle
    {
        get
        {
            if (_lastPushShowShoppingCycle == null)
                _lastPushShowShoppingCycle = new SerializedPrefsInt(_lastPushShowShoppingCyclePrefsName.EncryptToBase64(), 0);
            return _lastPushShowShoppingCycle.Value;
        }
        set
        {
            if (_lastPushShowShoppingCycle == null)
                _lastPushShowShoppingCycle = new SerializedPrefsInt(_lastPushShowShoppingCyclePrefsName.EncryptToBase64(), 0);
            _lastPushShowShoppingCycle.Value = value;
        }
    }
    #endregion
}
