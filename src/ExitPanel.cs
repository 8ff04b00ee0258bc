using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : PanelBase {
	public Text sureText; //ярлык для текста вопроса
	public Text yesText; //ярлык для текста согласия
	public Text noText; //ярлык для текста отказа

	public override void OnEnable () {
		base.OnEnable ();
		// The back key opens this panel, which registers with BackManager so Close goes through
		// it.
		BackManager.backKeyEvent += OpenPanel; //открыть окно при нажатии на кнопку назад
	}

	public override void OnDisable () {
		base.OnDisable ();
		BackManager.backKeyEvent -= OpenPanel;
	}

	public override void Start () {
		base.Start ();
	}

	public override void OpenPanel () { //открыть панель
		base.OpenPanel ();
		SingletonGameObject<BackManager>.s_Instance.OpenPanel (this);
	}

	public void Close () { //закрыть панель ui
		SingletonGameObject<BackManager>.s_Instance.ClosePanel ();
	}

	public void ExitGame () { //выход из игры
		print ("exit");
		Application.Quit ();
	}
}
