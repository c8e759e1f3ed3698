/*
 * Moves a tutorial pointer back and forth along one local axis without end. Each public method
 * flips the shared forward flag, tweens linearly to one of its two positions, and has the tween's
 * OnComplete call the same method again, so one call starts a loop that nothing in this class
 * stops. Because forward starts false, the first call always goes to the first position given. All
 * the loops share the one flag, so only one should run on an object at a time.
 */
using UnityEngine;
using DG.Tweening;

public class ControlTutorialHandler : MonoBehaviour
{
	private Transform thisTransform;

	/// <summary>
	/// Flipped at the start of every step. True targets the first position of the running loop,
	/// false the second.
	/// </summary>
	private bool forward;
	
	private void Awake() {
		thisTransform = transform;
		forward = false;
	}

	private void Start() {

	}

	/// <summary>
	/// Swings between x = -2.3 and -2.7, 0.4 units each way, taking 0.5 s per leg, so one full
	/// cycle is 1 s.
	/// </summary>
	public void FirstMove() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-2.3f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstMove);
		} else {
			thisTransform.DOLocalMoveX(-2.7f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstMove);
		}
	}
	
	public void ChooseItem() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-3.1f, 0.5f).SetEase(Ease.Linear).OnComplete(ChooseItem);
		} else {
			thisTransform.DOLocalMoveX(-3.70f, 0.5f).SetEase(Ease.Linear).OnComplete(ChooseItem);
		}
	}

	/// <summary>
	/// The same kind of loop on the y axis, between 5.4 and 5.0.
	/// </summary>
	public void TwentyOneMove() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(5.4f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentyOneMove);
		} else {
			thisTransform.DOLocalMoveY(5.0f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentyOneMove);
		}
	}

	public void TwentyFiveMove() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-0.19f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentyFiveMove);
		} else {
			thisTransform.DOLocalMoveY(-0.59f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentyFiveMove);
		}
	}
	
	public void TwentySixMove() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-4.06f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentySixMove);
		} else {
			thisTransform.DOLocalMoveY(-4.46f, 0.5f).SetEase(Ease.Linear).OnComplete(TwentySixMove);
		}
	}

	/// <summary>
	/// The only loop that runs on positive x, between 0.80 and 0.40.
	/// </summary>
	public void ScrollMove() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(0.80f, 0.5f).SetEase(Ease.Linear).OnComplete(ScrollMove);
		} else {
			thisTransform.DOLocalMoveX(0.40f, 0.5f).SetEase(Ease.Linear).OnComplete(ScrollMove);
		}
	}

	public void FirstTwo() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-0.84f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstTwo);
		} else {
			thisTransform.DOLocalMoveY(-1.24f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstTwo);
		}
	}

	public void FirstThree() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-3.7f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstThree);
		} else {
			thisTransform.DOLocalMoveX(-4.10f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstThree);
		}
	}

	public void FirstFour() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-3.29f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstFour);
		} else {
			thisTransform.DOLocalMoveY(-3.69f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstFour);
		}
	}

	public void XacNhanItem() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-2.3f, 0.5f).SetEase(Ease.Linear).OnComplete(XacNhanItem);
		} else {
			thisTransform.DOLocalMoveX(-2.7f, 0.5f).SetEase(Ease.Linear).OnComplete(XacNhanItem);
		}
	}

	/// <summary>
	/// Shorter and faster than the others: 0.34 units, from -2.18 to -2.52, at 0.425 s per leg, so
	/// one cycle is 0.85 s.
	/// </summary>
	public void FirstFive() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-2.18f, 0.425f).SetEase(Ease.Linear).OnComplete(FirstFive);
		} else {
			thisTransform.DOLocalMoveX(-2.52f, 0.425f).SetEase(Ease.Linear).OnComplete(FirstFive);
		}
	}
	
	public void ChooseItemSp() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-3.00f, 0.5f).SetEase(Ease.Linear).OnComplete(ChooseItemSp);
		} else {
			thisTransform.DOLocalMoveX(-3.40f, 0.5f).SetEase(Ease.Linear).OnComplete(ChooseItemSp);
		}
	}

	public void FirstSix() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-1.50f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSix);
		} else {
			thisTransform.DOLocalMoveY(-1.90f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSix);
		}
	}

	/// <summary>
	/// Moves only 0.3 units, between y = -0.70 and -1.00, where most loops here move 0.4.
	/// </summary>
	public void FirstSixSP() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveY(-0.70f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSixSP);
		} else {
			thisTransform.DOLocalMoveY(-1.00f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSixSP);
		}
	}

	public void FirstSeven() {
		forward = !forward;
		if(forward) {
			thisTransform.DOLocalMoveX(-6.05f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSeven);
		} else {
			thisTransform.DOLocalMoveX(-6.45f, 0.5f).SetEase(Ease.Linear).OnComplete(FirstSeven);
		}
	}

	private void Update() {

	}
}
