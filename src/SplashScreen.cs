/*
 * Shows the splash animation and moves on when it is finished. Each frame, Update checks whether
 * layer 0 of the Animator is in the "Done" state. The first time it is, isCounting is cleared so
 * that only one scene load is requested. Players who have bought something, or builds with
 * noPreloaderAds set, go straight to the title screen; everyone else goes to the preloader.
 */
using UnityEngine;

public class SplashScreen : GenericInterfaceController 
{
	private Animator counterAnimator;
	
	private bool isCounting;

	void Awake()
	{
	}
	
	public override void Start()
	{
		base.Start();
		isCounting = true;
		// The Animator must sit on this same GameObject.
		counterAnimator = GetComponent<Animator>();
	}


	
	void Update ()
	{
		if(isCounting)
		{
			if(counterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Done"))
			{
				isCounting = false;
				if(GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething || GameManager.noPreloaderAds)
				{
					GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
				}
				else
				{
					loader.LoadNewScene(SceneNames.Preloader, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
				}
			}
		}
	}
}
