/*
 * Plays the EVOLVE sound effect whenever the animator state it is attached to is entered.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// 進化演出のステート開始時に効果音を鳴らす
/// </summary>
public class CharaEvolutionMecanim : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SoundManager.PlaySE(SeNum.EVOLVE);
    }
}
