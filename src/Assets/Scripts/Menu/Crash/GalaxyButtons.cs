/*
 * Runs the galaxy map. Each planet button stores its choice in curPlanets and shows that planet's
 * info panel alone. The planet button starts a fly-out transition and, 2.5 seconds later, calls
 * the chosen planet's load method by name. The back and buy buttons play their sound and run their
 * action after the clip's length.
 */
using UnityEngine;

public class GalaxyButtons : MonoBehaviour {

	public AudioSource buttonRegularAudio;
	public AudioSource buttonBackAudio;
	public AudioSource buttonExtraAudio;
	public AudioSource spaceShipAudio;
	
	public CanvasGroup galaxyMap;
	public CanvasGroup buyMore;
	public CanvasGroup flyingPanel;
	public CanvasGroup centauriPanel;
	public CanvasGroup calypsoPanel;
	public CanvasGroup lokiPanel;
	public CanvasGroup ganymedePanel;
	public CanvasGroup pandoraPanel;

	public Animator bgFade;
	public Animator panelMove;
	public Animator panelShip;

	public PlanetChoices curPlanets;

	public void TogglePlanet() {

		// Every panel is hidden and made non-interactive first, so only the selected planet's
		// panel ends up visible and clickable.
		centauriPanel.interactable = false; calypsoPanel.interactable = false; lokiPanel.interactable = false; ganymedePanel.interactable = false; pandoraPanel.interactable = false;
		centauriPanel.alpha = 0; calypsoPanel.alpha = 0; lokiPanel.alpha = 0; ganymedePanel.alpha = 0; pandoraPanel.alpha = 0;
		
		switch (curPlanets){

			case PlanetChoices.AlphaCentauri: 
			centauriPanel.interactable = true;
			centauriPanel.alpha = 1; break;

			case PlanetChoices.AlphaCalypso: 
			calypsoPanel.interactable = true;
			calypsoPanel.alpha = 1; break;

			case PlanetChoices.AlphaLoki: 
			lokiPanel.interactable = true;
		    lokiPanel.alpha = 1; break;

			case PlanetChoices.AlphaGanymede: 
			ganymedePanel.interactable = true;
		    ganymedePanel.alpha = 1; break;

			case PlanetChoices.AlphaPandora: 
			pandoraPanel.interactable = true;
		    pandoraPanel.alpha = 1; break;
		}
	}

	public void CentauriInfo () {
		buttonRegularAudio.Play();
		curPlanets = PlanetChoices.AlphaCentauri;
		TogglePlanet();
	}

	public void CalypsoInfo () {
		buttonRegularAudio.Play();
		curPlanets = PlanetChoices.AlphaCalypso;
		TogglePlanet();
	}

	public void LokiInfo () {
		buttonRegularAudio.Play();
		curPlanets = PlanetChoices.AlphaLoki;
		TogglePlanet();
	}

	public void GanymedeInfo () {
		buttonRegularAudio.Play();
		curPlanets = PlanetChoices.AlphaGanymede;
		TogglePlanet();
	}

	public void PandoraInfo () {
		buttonRegularAudio.Play();
		curPlanets = PlanetChoices.AlphaPandora;
		TogglePlanet();
	}
	
	public void Back () {
	}
	public void ButtonBackClick(){
		buttonBackAudio.Play();
		// Back is called by name once the sound has finished.
		Invoke("Back", buttonBackAudio.clip.length);
	}

	public void BuyMore(){
		// The scene is loaded by name, so it must be included in the build settings.
		Application.LoadLevel("2_4 BuyMore");
	}

	public void ButtonBuyClick () {
		buttonExtraAudio.Play();
		// BuyMore is called by name after the extra sound's length.
		Invoke("BuyMore", buttonExtraAudio.clip.length);
	}

	void GeneralButtonFunctionality() {
		buttonRegularAudio.Play();
		// The map stops taking input while the flying panel shows and its fade, panel and ship
		// animations play.
		galaxyMap.interactable = false;
		flyingPanel.interactable = true;
		flyingPanel.alpha = 1;
		flyingPanel.gameObject.SetActive(true);
		spaceShipAudio.Play();
		
		bgFade.SetTrigger("BGinTrigger");
		panelMove.SetTrigger("PanelTrigger");
		panelShip.SetTrigger("ShipTrigger");
	}

	public void ButtonPlanetClick () {
		GeneralButtonFunctionality();
		// The delayed method names are strings that must match the Load methods below. A
		// curPlanets value with no case schedules no load.
		switch (curPlanets){

			case PlanetChoices.AlphaCentauri:
			Invoke("LoadAlphaCentauriSurface", 2.5f);
			break;

			case PlanetChoices.AlphaCalypso:
			Invoke("LoadAlphaCalypsoSurface", 2.5f);
			break;

			case PlanetChoices.AlphaLoki:
			Invoke("LoadAlphaLokiSurface", 2.5f);
			break;

			case PlanetChoices.AlphaGanymede:
			Invoke("LoadAlphaGanymedeSurface", 2.5f);
			break;

			case PlanetChoices.AlphaPandora:
			Invoke("LoadAlphaPandoraSurface", 2.5f);
			break;		
		}
	}

	public void LoadAlphaCentauriSurface () {
	}

	public void LoadAlphaCalypsoSurface () {
	}

	public void LoadAlphaLokiSurface () {
		Application.LoadLevel("1_3 Alpha Loki");
	}

	public void LoadAlphaGanymedeSurface () {
		Application.LoadLevel("1_4 Alpha Ganymede");
	}

	public void LoadAlphaPandoraSurface () {
		Application.LoadLevel("1_5 Alpha Pandora");
	}

}
