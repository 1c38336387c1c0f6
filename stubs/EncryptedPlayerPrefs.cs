// Stand-in for EncryptedPlayerPrefs, a community script: values kept in PlayerPrefs next to a check
// value (an MD5 of key, value and a private salt); a value whose check fails reads as missing.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs {
    const string salt = "stand-in salt";

    public static string Md5(string text) {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    static string CheckKey(string key) => Md5("check " + key);
    static string Check(string key, string value) => Md5(key + value + salt);
    static bool Valid(string key, string value) => PlayerPrefs.GetString(CheckKey(key)) == Check(key, value);

    public static int GetInt(string key) {
        int value = PlayerPrefs.GetInt(key);
        return Valid(key, value.ToString()) ? value : 0;
    }

    public static void SetInt(string key, int value) {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(CheckKey(key), Check(key, value.ToString()));
    }

    public static string GetString(string key) {
        string value = PlayerPrefs.GetString(key);
        return Valid(key, value) ? value : "";
    }

    public static void SetString(string key, string value) {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.SetString(CheckKey(key), Check(key, value));
    }

    public static void DeleteKey(string key) {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(CheckKey(key));
    }
}
