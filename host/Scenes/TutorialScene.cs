/*
 * Assembles the tutorial as a tree of named objects under the ControlScenario object and stores
 * each one in a field of that script. Each child is made after its parent because every call takes
 * the parent's transform, so a line cannot move above the line that makes its parent.
 * Build.FillAll runs last, once every field has been set.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The tutorial (ControlScenario): the speech box is tapped through the talk; each step's group
	/// starts hidden and holds what that step asks to be tapped; the pointing hand
	/// (ControlTutorialHandler) and the speech arrow (ControlMuiten) start hidden.
	/// </summary>
	static void TutorialScene()
	{
		var s = Build.Script<ControlScenario>("ControlScenario");
		s.mainCamera = Camera();
		var root = s.transform;

		// A step's group is a part hidden at first; Build.Blank makes the tapped ones.
		GameObject Step(string name) => Part(name, root, false);

		s.objGioiThieuArasa = Part("objGioiThieuArasa", root);
		s.profileArasa = Part("profileArasa", s.objGioiThieuArasa.transform);
		s.objKhungHoiThoai = Part("objKhungHoiThoai", root);
		s.objContenHoiThoai = Build.Blank("objContenHoiThoai", s.objKhungHoiThoai.transform);
		// Hidden by its own flag, so even when the speech box shows, this stays off until the
		// script turns it on; ControlMuiten is added while it is still off.
		s.objMuiten = Part("objMuiten", s.objKhungHoiThoai.transform, false);
		s.objMuiten.AddComponent<ControlMuiten>();
		s.objNenden = Step("objNenden");
		s.objThongTin = Step("objThongTin");
		s.textSize = Part("textSize", s.objThongTin.transform, false);
		s.objNameRoom = Part("objNameRoom", s.objThongTin.transform);
		s.nameRoom = Part("nameRoom", s.objThongTin.transform, false);

		s.objStepTwo = Step("objStepTwo");
		s.objStepThree = Step("objStepThree");
		s.objGiuong = Build.Blank("objGiuong", s.objStepThree.transform);
		s.objStepFour = Step("objStepFour");
		s.objKhungSize = Part("objKhungSize", s.objStepFour.transform);
		s.objButtonOk = Build.Blank("objButtonOk", s.objStepFour.transform);
		s.objStepFive = Step("objStepFive");
		// These make face0 to face2 and componentItem0 to componentItem5 in index order, so
		// element i of each array is the object named with i.
		s.listFace = Enumerable.Range(0, 3).Select(i => Part("face" + i, s.objStepFive.transform)).ToArray();
		s.listComponentItem = Enumerable.Range(0, 6).Select(i => Part("componentItem" + i, s.objStepFive.transform)).ToArray();
		s.objItem = Build.Blank("objItem", s.objStepFive.transform);
		s.objStepSix = Step("objStepSix");
		s.btnUseItem = Build.Blank("btnUseItem", s.objStepSix.transform);
		s.objStepSeven = Step("objStepSeven");
		s.btnFinish = Build.Blank("btnFinish", s.objStepSeven.transform);
		// Turned off on top of its hidden step group, so showing the group alone leaves this
		// button hidden until the script turns it on as well; btnUserItemSp and effect are set up
		// the same way.
		s.btnFinish.SetActive(false);
		s.objStepEight = Step("objStepEight");
		s.btnUserItemSp = Build.Blank("btnUserItemSp", s.objStepEight.transform);
		s.btnUserItemSp.SetActive(false);

		// The menu bar waits above the screen until Step_Seventeen drops it in.
		s.scrollMenu = Part("scrollMenu", root);
		// This is a local offset of 9.8 on y from the root; the six menus and menuItem are
		// parented after it, keep their own local positions and so move with the bar.
		s.scrollMenu.transform.localPosition = new Vector3(0f, 9.8f, 0f);
		s.objMenu = Enumerable.Range(0, 6).Select(i => Part("menu" + i, s.scrollMenu.transform)).ToArray();
		s.menuItem = Build.Blank("menuItem", s.scrollMenu.transform);

		s.objStepNine = Step("objStepNine");
		s.btnItemSp = Build.Blank("btnItemSp", s.objStepNine.transform);
		s.objStepTen = Step("objStepTen");
		s.itemSp = Build.Blank("itemSp", s.objStepTen.transform);
		s.objStepEleven = Step("objStepEleven");
		s.objTextNameItem = Build.Blank("objTextNameItem", s.objStepEleven.transform);
		s.objStepTwelve = Step("objStepTwelve");
		s.btnSudungItemSp = Build.Blank("btnSudungItemSp", s.objStepTwelve.transform);
		s.objStepThirdteen = Step("objStepThirdteen");
		s.objGiuongEffect = Build.Blank("objGiuongEffect", s.objStepThirdteen.transform);
		s.objEffectItem = Part("objEffectItem", s.objStepThirdteen.transform, false);
		s.effect = Build.Blank("effect", s.objStepThirdteen.transform);
		s.effect.SetActive(false);
		s.objStepFourteen = Step("objStepFourteen");
		s.btnThuHoach = Build.Blank("btnThuHoach", s.objStepFourteen.transform);
		// This hidden group hangs from the root, not from objStepFourteen, so it can be shown
		// while that step stays hidden.
		s.effectThuHoach = Step("effectThuHoach");

		s.objBantay = Step("objBantay");
		s.objBantay.AddComponent<ControlTutorialHandler>();
		Build.FillAll();
	}
}
