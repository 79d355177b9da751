/*
 * Binds two tk2d sliders to the music and effects volumes held by SoundManager.Current. Start runs
 * only when that manager is present. It subscribes the change handlers and moves each slider to
 * the marker matching the stored volume. The handlers then write the chosen marker back as a
 * fraction. Child objects are found by name on first use and cached.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
    private Transform              m_Transform;
    private tk2dButton             m_MenuButton;
    private tk2dSprite             m_Title;
    private tk2dSlicedSprite       m_BGBox;
    private tk2dSprite             m_MusicVolTitle;
    private tk2dSprite             m_EffectsVolTitle;
    private tk2dTextMesh           m_ResetBtnTitle;
    private tk2dSlider             m_MusicVolSlider;
    private tk2dSlider             m_EffectsVolSlider;
    private tk2dButton             m_ResetButton;
    private tk2dButton             m_BoxYesButton;
    private tk2dButton             m_BoxNoButton;
    private tk2dTextMesh           m_PopupTitle;
    private tk2dTextMesh           m_PopupText;
    private tk2dSlicedSprite       m_PopupBGBox;
    private FourVertexGradient     m_BGBoxFade;

	private void Start ()
	{
		// Without a current SoundManager no handlers are attached and both sliders keep their
		// scene positions.
		if ( SoundManager.Current )
		{
			cachedMusicVolSlider.SliderChangedEvent += MusicVolChanged;
			// The handlers store marker n as (n + 1) / markers, so the marker shown is one less.
			cachedMusicVolSlider.SetSelectedNum ( Mathf.RoundToInt( cachedMusicVolSlider.numberOfMarkers * SoundManager.Current.musicVolume ) - 1 );
			
			cachedEffectsVolSlider.SliderChangedEvent += SoundEffectVolChanged;
			// Example: 10 markers and a stored volume of 0.5 give RoundToInt(5) - 1 = 4, which the
			// handler turns back into (4 + 1) / 10 = 0.5.
			cachedEffectsVolSlider.SetSelectedNum ( Mathf.RoundToInt( cachedEffectsVolSlider.numberOfMarkers * SoundManager.Current.soundEffectVolume ) - 1 );			
		}
	}
	
	private void MusicVolChanged ( tk2dSlider sender )
	{
		// Marker 0 maps to 1 / numberOfMarkers and the last marker to 1; with 5 markers the steps
		// run from 0.2 to 1.0.
		SoundManager.Current.musicVolume = (float)( sender.selectedNum + 1 ) / (float)sender.numberOfMarkers;
		
		if (SoundManager.Current.BackgroundMusic)
		{
			// The playing source gets a tenth of the stored value, e.g. 0.5 plays at 0.05, while
			// musicVolume itself keeps the unscaled fraction.
			SoundManager.Current.BackgroundMusic.volume = SoundManager.Current.musicVolume / 10;
		}
 	}
	
 	private void SoundEffectVolChanged ( tk2dSlider sender )
	{		
		// Only the stored value changes; no audio source is adjusted here.
		SoundManager.Current.soundEffectVolume = (float)( sender.selectedNum + 1 ) / (float)sender.numberOfMarkers;
	}
	
	public Transform cachedTransform
	{
        get { if ( m_Transform == null ) m_Transform = GetComponent<Transform>(); return m_Transform; }
    }
	
    public tk2dSprite cachedMusicVolTitle
	{
        get { if ( m_MusicVolTitle == null ) m_MusicVolTitle = cachedTransform.FindChild( "MusicTitle" ).GetComponent<tk2dSprite>(); return m_MusicVolTitle; }
    }
    public tk2dSprite cachedEffectsVolTitle
	{
        get { if ( m_EffectsVolTitle == null ) m_EffectsVolTitle = cachedTransform.FindChild( "EffectsTitle" ).GetComponent<tk2dSprite>(); return m_EffectsVolTitle; }
    }

    public tk2dSlider cachedMusicVolSlider
	{
        // Looks for the slider as a direct child first, then under a child named Settings, so
        // either layout is found.
        get { if ( m_MusicVolSlider == null ) { Transform t = cachedTransform.FindChild( "MusicVolumeLevel" ); if( t == null ) { t = cachedTransform.FindChild( "Settings/MusicVolumeLevel" ); }; m_MusicVolSlider = t.GetComponent<tk2dSlider>(); } return m_MusicVolSlider; }
    }
    public tk2dSlider cachedEffectsVolSlider
	{
        get { if ( m_EffectsVolSlider == null ) { Transform t = cachedTransform.FindChild( "EffectsVolumeLevel" ); if( t == null ) { t = cachedTransform.FindChild( "Settings/EffectsVolumeLevel" ); }; m_EffectsVolSlider = t.GetComponent<tk2dSlider>(); } return m_EffectsVolSlider; }
    }
}
