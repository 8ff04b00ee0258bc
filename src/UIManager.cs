/*
 * Switches between the garage, race and settings panels. Each Open method broadcasts the new menu
 * type through changeMenuEvent, closes all three panels and then opens the chosen one, and Start
 * shows the garage first.
 */
using UnityEngine;

public class UIManager : SingletonGameObject<UIManager> {

	public GaragePanel _GaragePanel;
	public RacePanel _RacePanel;
	public SettingsPanel _SettingsPanel;

	public static TypeButtons changeMenuEvent;

	void Start () {
		OpenGaragePanel ();
	}

	public void CloseAllPanels () { //закрыть все панели
		
		_GaragePanel.ClosePanel ();
		_RacePanel.ClosePanel ();
		_SettingsPanel.ClosePanel ();
	}

	public void OpenGaragePanel () { //открыть панель garage
		SendChangeMenu (typeButtons.garage);
		// Closing every panel first leaves only the chosen one open.
		CloseAllPanels ();
		_GaragePanel.OpenPanel ();
	}

	public void OpenRacePanel () { //открыть панель race
		SendChangeMenu (typeButtons.race);
		CloseAllPanels ();
		_RacePanel.OpenPanel ();
	}

	public void OpenSettingsPanel () { //открыть панель settings
		SendChangeMenu (typeButtons.setting);
		CloseAllPanels ();
		_SettingsPanel.OpenPanel ();
	}

	public static void SendChangeMenu (typeButtons _typeButton) { //отправить событие переключения панели
		if (changeMenuEvent != null)
			changeMenuEvent (_typeButton);
	}

	public delegate void TypeButtons (typeButtons _typeButton);
}
