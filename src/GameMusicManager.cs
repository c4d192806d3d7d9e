/*
 * Plays the level's background music on this object's AudioSource and plays one-shot effects on
 * temporary objects. Start registers this manager with GameManager, remembers the starting volume
 * and picks castle music for every tenth level. Each music request records savedClip as the track
 * to return to. While star music plays, most requests only update savedClip, and PlaySavedClip
 * later resumes that track. MuteMusic zeroes the volume and later restores the remembered level.
 */
using UnityEngine;

public class GameMusicManager : MonoBehaviour {
	public AudioClip MainMusic;
	public AudioClip CloudsMusic;
	public AudioClip UndergroundMusic;
	public AudioClip WaterMusic;
	public AudioClip CastleMusic;
	public AudioClip BossMusic;
	public AudioClip StarMusic;

	public AudioClip coinClip;
	public AudioClip enemyStompClip;
	public AudioClip jumpNormalClip;
    public AudioClip jumpWaterClip;
	public AudioClip hitBlockClip;
	public AudioClip destroyBlockClip;
	public AudioClip mushroomAppearClip;
	public AudioClip playerGrowupClip;
	public AudioClip playerDecreaseLifeClip;
	public AudioClip shotClip;
	public AudioClip enemyDeadClip;
	public AudioClip enterPipeClip;
	public AudioClip iceBlockClip;
	public AudioClip runningTimeClip;
	public AudioClip trampoline1Clip;
	public AudioClip trampoline2Clip;
	public AudioClip slidingEnemyBounceClip;
	public AudioClip baloonClip;
	public AudioClip enemyStoneClip;
	public AudioClip explosionClip;
	public AudioClip fallingBlockClip;
	public AudioClip flyingFishClip;
	public AudioClip ghostClip;
	public AudioClip gameOverClip;
	public AudioClip flagDownClip;
	public AudioClip levelClearClip;
	public AudioClip highscoreClip;
	public AudioClip __firespell;
	private AudioSource audioSource;
	/// <summary>
	/// Holds the track to resume after star music ends; GetAudioClip also returns it.
	/// </summary>
	private AudioClip savedClip;

	/// <summary>
	/// The last non-zero volume, restored on unmute.
	/// </summary>
	private float savedVolume;
	private AudioClip mainClip;

	void Start () {
		audioSource = GetComponent<AudioSource>();
		GameManager.Instance.MusicManager = this;
		savedVolume = audioSource.volume;
		// Levels 10, 20, 30 and so on (and level 0) get CastleMusic as their main track.
		if (GameManager.Instance.CurrentLevel % 10 == 0){
			mainClip = CastleMusic;
		}else{
			mainClip = MainMusic;
		}
		
	}
    
	// Update is called once per frame
	void Update () {
		
	}
	public void PlayMainMusic(){
		savedClip = MainMusic;
		// While star music plays, only savedClip changes; the new track starts when the pending
		// PlaySavedClip fires.
		if(audioSource.clip != StarMusic){
		audioSource.clip = MainMusic;
		audioSource.Play();
		}
	}
	public void PlayCloudsMusic(){
		savedClip = CloudsMusic;
		if(audioSource.clip != StarMusic){
		audioSource.clip = CloudsMusic;
		audioSource.Play();
	    }
	}
	public void PlayUndergroundMusic(){
		savedClip = UndergroundMusic;
		if(audioSource.clip != StarMusic){
		audioSource.clip = UndergroundMusic;
		audioSource.Play();
		}
	}
	public void PlayWaterMusic(){
		savedClip = WaterMusic;
		if(audioSource.clip != StarMusic){
		audioSource.clip = WaterMusic;
		audioSource.Play();
		}
	}
	public void PlayCastleMusic(){
		savedClip = CastleMusic;
		if(audioSource.clip != StarMusic){
		audioSource.clip = CastleMusic;
		audioSource.Play();
		}
	}
	/// <summary>
	/// Star music ends the player's star protection and resumes the saved track, both after the
	/// clip's full length. A new star drops the earlier star's timers, so it gets its full length.
	/// </summary>
	public void PlayStarMusic(){
		audioSource.clip = StarMusic;
		audioSource.Play();
		// savedClip is left untouched, so the track from before the star is the one that resumes.
		CancelInvoke("PlaySavedClip");
		CancelInvoke("DisablePlayerProtected");
		Invoke("PlaySavedClip", StarMusic.length);
		Invoke("DisablePlayerProtected", StarMusic.length);
	}
	/// <summary>
	/// Has no star check, so it replaces star music at once; the pending PlaySavedClip then
	/// restarts the boss track, because savedClip now points to it.
	/// </summary>
	public void PlayBossMusic(){
		savedClip = BossMusic;
		audioSource.clip = BossMusic;
		audioSource.Play();
	}
	public void DisablePlayerProtected(){
		GameManager.Instance.playerController.DisableProtectedByStar();
	}
	public void PlaySavedClip(){
		// Music is not resumed after death or level finish, so the finished star clip stays
		// stopped.
		if (!GameManager.Instance.playerController.GetDead() && !GameManager.Instance.playerController.isLevelFinished())
		{
		   	audioSource.clip = savedClip;
			audioSource.Play();
        }
	}
	public void PlayMainClip(){
		savedClip = mainClip;
		if(audioSource.clip != StarMusic){
		audioSource.clip = mainClip;
		audioSource.Play();
		}
	}
	public void PlayAudioClip(AudioClip clip){
		savedClip = clip;
		audioSource.clip = clip;
		audioSource.Play();
	}
	public AudioClip GetAudioClip(){
		return savedClip;
	}
	/// <summary>
	/// The volume &gt; 0 check keeps a second mute from saving 0. For example, 0.8, then mute, mute
	/// and unmute, returns to 0.8.
	/// </summary>
	public void MuteMusic(bool mute){
		
		if(mute){
			if(audioSource.volume > 0){
				savedVolume = audioSource.volume;
			}
			audioSource.volume = 0;
		}else{
			audioSource.volume = savedVolume;
		}
	}
	/// <summary>
	/// Each call creates its own 2D audio object (spatialBlend 0), so overlapping effects do not
	/// cut each other off. The object is destroyed after the clip's length.
	/// </summary>
	public void PlayClip(AudioClip clip){
		GameObject tempGO = new GameObject("Temporary AudioSource"); // create the temp object
		AudioSource temp_audio = tempGO.AddComponent<AudioSource>(); // add an audio source
		temp_audio.clip = clip; // define the clip
		temp_audio.spatialBlend = 0;
		temp_audio.Play(); // start the sound
        Destroy(tempGO, clip.length); // destroy object after clip duration
	}
	/// <summary>
	/// Each wrapper below plays one named effect clip through PlayClip.
	/// </summary>
	public void PlayCoinSound(){
     	PlayClip(coinClip);
	}
	public void PlayEnemyStompSound(){
		PlayClip(enemyStompClip);
	}
	public void PlayJumpNormalSound(){
		PlayClip(jumpNormalClip);
	}
	public void PlayJumpWaterSound(){
		PlayClip(jumpWaterClip);
	}
	public void PlayHitBlockSound(){
		PlayClip(hitBlockClip);
	}
	public void PlayBlockDestroySound(){
		PlayClip(destroyBlockClip);
	}
	public void PlayMushroomAppearSound(){
		PlayClip(mushroomAppearClip);
	}
	public void PlayPlayerGrowupSound(){
		PlayClip(playerGrowupClip);
	}
	
	public void PlayShotSound(){
		PlayClip(shotClip);
	}
	public void PlayEnemyDeadSound(){
		PlayClip(enemyDeadClip);
	}
	public void PlayPlayerDecreaseSound(){
		PlayClip(playerDecreaseLifeClip);
	}
	public void PlayEnterPipeSound(){
		PlayClip(enterPipeClip);
	}
	public void PlayIceBlockSound(){
		PlayClip(iceBlockClip);
	}
	public void PlayRunningTimeSound(){
		PlayClip(runningTimeClip);
	}
	public void PlayTrampoline1Sound(){
		PlayClip(trampoline1Clip);
	}
	public void PlayTrampoline2Sound(){
		PlayClip(trampoline2Clip);
	}
	public void PlaySlidingEnemyBounceSound(){
		PlayClip(slidingEnemyBounceClip);
	}
	public void PlayBaloonSound(){
		PlayClip(baloonClip);
	}
	public void PlayEnemyStoneSound(){
		PlayClip(enemyStoneClip);
	}
	public void PlayExplosionSound(){
		PlayClip(explosionClip);
	}
	public void PlayFallingBlockSound(){
		PlayClip(fallingBlockClip);
	}
	public void PlayFlyingFishSound(){
		PlayClip(flyingFishClip);
	}
	public void PlayGhostSound(){
		PlayClip(ghostClip);
	}
	public void PlayGameOverSound(){
		PlayClip(gameOverClip);
	}
	public void Play__firespellSound(){
		PlayClip(__firespell);
	}
	public void PlayFlagDownSound(){
		PlayClip(flagDownClip);
	}
	public void PlayLevelClearSound(){
		PlayClip(levelClearClip);
	}
	public void PlayHighscoreSound(){
		PlayClip(highscoreClip);
	}
}
