/*
 * Drives a Fighter while the interface is in Game mode. It walks toward the opponent until within
 * attack range, then every AttackDelay seconds picks a basic or second attack at even odds.
 */
using UnityEngine;

public class FighterAI : MonoBehaviour {

	public Fighter Own;
	public Fighter Enemy;

	float attackTimer;
	public float AttackDelay = 2.5f;

	void Start () {

		// Starting at AttackDelay lets the first attack come one frame after reaching range.
		attackTimer = AttackDelay;
		Own = GetComponent<Fighter>();
		Enemy = FightingInterface.Instance.GetEnemy(Own);
	
	}

	void Update () {

		if(UserInterface.Instance.Mode != InterfaceMode.Game)
		{
			return;
		}

		 
		 
		if(Vector3.Distance(transform.position, Enemy.transform.position) > Own.BasicAttackDistance)
		{
			Own.MoveForward();
		}
		else
		{
			if(attackTimer > AttackDelay)
			{
				if(Random.value > 0.5f)
				{
					
					Own.DoAttack();
				}
				else
				{
					
					Own.DoSecondAttack();
				}
				attackTimer = 0;
			}
			else
			{
				attackTimer+=Time.deltaTime;
			}

		}
	}
}
