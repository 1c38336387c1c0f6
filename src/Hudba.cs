using UnityEngine;

/// <summary>
/// kvuli tomu abz nebyla hudba tichsi nez level 
/// </summary>
public class Hudba: MonoBehaviour {
    private AudioSource au;
    public AudioClip[] skladby;
    public int jakaSkladba;




    #region UNITY

    void Awake() {
        au = this.audio;
    }

    void Update() {
        if(!au.isPlaying) {
            au.clip = skladby[jakaSkladba];
            au.Play();
        }
    }
    #endregion
}
