/*
 * Saves and loads a game state object as encrypted JSON in PlayerPrefs, through a singleton
 * component. Its Start must run before any save or load, since that is where the encryptor is
 * created.
 */
using System;
using System.IO;
using UnityEngine;

public class DataStorageManager : MonoBehaviour
{
    public static DataStorageManager Instance { get; private set; }
    private const string gameStateKey = "GameState";
    private string SavingLocation;
    private ByCrypt byCrypt;

    // Start is called before the first frame update
    void Start()
    {
        if (Instance != null)
        {
            Destroy(this);
            return;
        }
        else
        {
            Instance = this;
        }

        SavingLocation = Application.persistentDataPath;
        byCrypt = new ByCrypt("YOUR_ENCRYPTION_KEY");
    }

    /// <summary>
    /// Serialises with JsonUtility, encrypts, stores and flushes with PlayerPrefs.Save. Any
    /// exception is logged as a warning and the save is dropped.
    /// </summary>
    public void SaveToFile<T>(T dataToStore)
    {
        try
        {
            var dataString = JsonUtility.ToJson(dataToStore);
            SetData(byCrypt.Encrypt(dataString), typeof(T).ToString());
        }
        catch(Exception e)
        {
            Debug.LogWarning("File writing error: " + e.Message);
        }
    }
    /// <summary>
    /// Returns default(T), which is null for classes, when nothing is stored or when decrypting or
    /// parsing throws, so callers must handle that result.
    /// </summary>
    public T LoadFromFIle<T>()
    {
        T resultObject = default(T);
        try
        {
            var rawData = LoadData(typeof(T).ToString());

            if (rawData == null)
            {
                return resultObject;
            }

            var data = byCrypt.Decrypt(rawData);

            resultObject = JsonUtility.FromJson<T>(data);
        }
        catch(Exception e)
        {
            Debug.LogWarning("File reading error: "+ e.Message);
        }

        return resultObject;
    }

    private string LoadData(string key)
    {
        return PlayerPrefs.GetString(gameStateKey, null);
    }

    private void SetData(string data, string key) 
    {
        PlayerPrefs.SetString(gameStateKey, data);
        PlayerPrefs.Save();
    }
}
