/*
 * Keeps a single music player that plays its clips in order and loops back to the first. Awake
 * destroys any later copy. Update starts the next clip whenever the source is idle and enabled.
 */
using UnityEngine;

public class Soundtracks : MonoBehaviour {

	AudioSource source;

    private static Soundtracks _Instance;


    public static Soundtracks Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(Soundtracks)) as Soundtracks;
            }
            return _Instance;
        }
    }
	#region LIST VARIBLES
	public AudioClip[] clips;
	#endregion
	int no;
	void Awake (){
		
		source = GetComponent<AudioSource>();
		if(_Instance){
			Destroy(this.gameObject);
		}else{
			_Instance = this;
		}
		
	}
	
	void Update (){
		
		if(!source.isPlaying && source.isActiveAndEnabled){
			
			source.clip = clips[no];
			source.Play();
			no++;
			if(no == clips.Length){
				no = 0;
			}
			
		}
		
	}
	
}
