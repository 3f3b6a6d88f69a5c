/*
 * Plays the strengthen sound effect whenever its attached animator state is entered.
 */
using UnityEngine;

public class CharaStrengthenMecanim : StateMachineBehaviour
{
		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
				SoundManager.PlaySE(SeNum.STRENGTHEN);
		}
}
