/*
 * Abstract base for popup panels that slide in over the main canvas and react to clicks. Start
 * plays an appear sound and runs Initialize, which waits frame by frame for the game status, saved
 * properties and text manager, then stretches the popup to the canvas and tweens it in. The
 * tween's completion calls EnablePopup, which subscribes PerformClickActions to the input manager
 * and makes the CanvasGroup interactable. Subclasses override PerformClickActions. ClosePopup
 * tweens the popup out and ends in DestroyPopup, which tells the loader the interface recorded by
 * SetLastInterf.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

	public abstract class GenericPopup : Interactable
	{

		private IInput inputManager;
		protected ILoader loader;
		protected GameStatus gameStatus;
		protected SavedProperties savedProperties;
		public virtual void Start ()
		{            
		    GameManager.Instance.GetSoundManager ().AddFxSound (GameManager.mainSoundHolder, "interfata/UI Animate Clean Beeps Appear (stereo)");

			StartCoroutine (Initialize ());

		}

		protected IMultilanguage textManager;
		private GameObject lastInterface;

		IEnumerator Initialize ()
		{
			tween = GameManager.Instance.GetTweenAnimationManager ();
			gameStatus = GameManager.Instance.GetGameStatus ();
            // Takes the saved properties now if the status already exists; the loops below cover
            // services that are not yet created.
            if (gameStatus != null)
                savedProperties = gameStatus.savedProperties;
			textManager = GameManager.Instance.GetTextmanager ();
			rectTransform = transform as RectTransform;
			canvas = GameManager.Instance.GetCanvas ().transform as RectTransform;
			rectTransform.localScale = new Vector3 (1, 1, 1);

			while (gameStatus == null) {
				gameStatus = GameManager.Instance.GetGameStatus ();
				yield return null;
			}

			while (savedProperties == null) {
				savedProperties = gameStatus.savedProperties;
				yield return null;

			}

			while (textManager == null) {
				textManager = GameManager.Instance.GetTextmanager ();
				yield return null;
				
			}


			SetPositionOfPopup ();


			SetSize (new Vector2 (canvas.rect.width, canvas.rect.height));
			if (transform.FindChild ("Vignette")) {

				GameObject vignette = transform.FindChild ("Vignette").gameObject;
				vignette.GetComponent<Image>().canvasRenderer.SetAlpha(0f);
				vignette.GetComponent<Image>().CrossFadeAlpha(1f,timeForTween,true);

				GetComponent<Image>().canvasRenderer.SetAlpha(0f);
				GetComponent<Image>().CrossFadeAlpha(1f,timeForTween,true);
			

				rectTransform.localPosition = new Vector3 (0, 0, 0);

				
				
				// With a vignette the popup itself stays centred, while its second child slides
				// down from one canvas height above.
				GameObject innerPannel = transform.GetChild (1).gameObject;
				innerPannel.GetComponent<RectTransform>().localPosition = new Vector3(0,canvas.rect.height,0);

				// EnablePopup is the tween's completion callback, so clicks are wired only once
				// the panel has arrived.
				tween.MakeTween (MoveTween.MoveTo, innerPannel, 0, 0, 0, timeForTween, iTween.EaseType.easeOutCubic, true, "EnablePopup", this.gameObject, 0, string.Empty);    

				
				

			} else {
				tween.MakeTween (MoveTween.MoveTo, this.gameObject, 0, 0, 0, timeForTween, iTween.EaseType.easeOutCubic, true, "EnablePopup", this.gameObject, 0, string.Empty);     
	                   

			}


			inputManager = GameManager.Instance.GetInputManager ();
			loader = GameManager.Instance.GetAssetLoader ();
			
			inputManager.SetCamera (CameraManager.loadingCanvas);

		}

		/// <summary>
		/// Resizes around the pivot by moving the offsets. With pivot x 0.5 and a width change from
		/// 800 to 1000, the delta is 200, so offsetMin.x drops 100 and offsetMax.x rises 100.
		/// </summary>
		private void SetSize (Vector2 newSize)
		{

			Vector2 oldSize = rectTransform.rect.size;
			Vector2 deltaSize = newSize - oldSize;
			rectTransform.offsetMin = rectTransform.offsetMin - new Vector2 (deltaSize.x * rectTransform.pivot.x, deltaSize.y * rectTransform.pivot.y);
			rectTransform.offsetMax = rectTransform.offsetMax + new Vector2 (deltaSize.x * (1f - rectTransform.pivot.x), deltaSize.y * (1f - rectTransform.pivot.y));

		}

		public virtual void SetPositionOfPopup ()
		{
			rectTransform.localPosition = new Vector3 (0, canvas.rect.height, 0);
		}

		private void UpdatePivot (Vector2 newPos)
		{
			rectTransform.pivot = newPos;
		}

		public void SetLastInterf (GameObject _parent)
		{
			lastInterface = _parent;
		}

		public override void Enable ()
		{
			EnablePopup ();
		}

		public virtual void EnablePopup ()
		{
			inputManager.onButtonDown += PerformClickActions;
			transform.GetComponent<CanvasGroup> ().interactable = true;
		}


		public override void Disable ()
		{
			DisablePopup ();
		}

		public virtual void DisablePopup ()
		{
			
			// Removes the handler added in EnablePopup. OnDestroy also calls this, so a destroyed
			// popup stops receiving clicks.
			inputManager.onButtonDown -= PerformClickActions;
			transform.GetComponent<CanvasGroup> ().interactable = false;
			

		}

		private void OnDestroy ()
		{
			DisablePopup ();
		}



		public virtual void PerformClickActions (GameObject button)
		{
			Debug.Log (button.name);
		}



		public virtual void ClosePopup ()
		{
			if (!transform.FindChild ("Vignette")) {
				// Without a vignette the whole popup moves up one canvas height, then DestroyPopup
				// runs.
				tween.MakeTween (MoveTween.MoveTo, rectTransform.gameObject, 0, canvas.rect.height, 0, timeForTween, iTween.EaseType.easeInCubic, true, "DestroyPopup", this.gameObject, 0, string.Empty); 
			} else {
				
				
				GameObject vignette = transform.FindChild ("Vignette").gameObject;
				
				vignette.GetComponent<Image>().CrossFadeAlpha(0f,timeForTween,false);
				
				GetComponent<Image>().CrossFadeAlpha(0f,timeForTween,false);
				
			
				GameObject innerPannel = transform.GetChild (1).gameObject;
				
				// With a vignette both images fade out while the second child moves up, all over
				// the same 0.4 s.
				tween.MakeTween (MoveTween.MoveTo, innerPannel, 1, canvas.rect.height, 0, timeForTween, iTween.EaseType.easeInCubic, true, "DestroyPopup", this.gameObject, 0, string.Empty); 
	                   
		
		
			

			}
		}

		private ITweenAnimation tween;
		private RectTransform rectTransform;
		private RectTransform canvas;

		void DestroyPopup ()
		{
			// Unity defers Destroy to the end of the frame, so the loader event below still fires
			// from this object.
			GameObject.Destroy (gameObject);

            loader.TriggerPopupWasClosedEvent (lastInterface);
        }
		
		float timeForTween = 0.4f;

	


	}
