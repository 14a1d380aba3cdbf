/*
 * Runs one combatant in a two-fighter match. Public Do and Move methods, called from outside (for
 * example by FighterAI), start animations and set flags, and Update advances those flags each
 * frame, resolving damage once an attack clip passes its halfway point. lastAnimationTimer is
 * shared by every action and lets the Stand clip take over when it runs out. The opponent is
 * fetched once from FightingInterface, and hits reach it through its TakeDamage, which applies
 * blocking and hit reactions. DoDeath hands the body parts to physics, after which Update only
 * runs Death.
 */
using UnityEngine;

public class Fighter : MonoBehaviour {

	public FighterType Type;

	public bool TwoBasicAttacks = true;

	public float Speed = 3;
	public float JumpSpeed = 5;
	public float JumpHeight = 2;

	public float AnimationSpeed = 2;

	public int BasicAttackDamage = 15;
	public float BasicAttackDistance = 1.5f;

	public int SecondAttackDamage = 25;
	public float BlockTime = 1;
	public float BlockReduction = 0.25f;

	public GameObject Fireball;
	public float FireballTime = 1;
	public float FireballShootTime = 1;
	/// <summary>
	/// Fireball spawn offset in world axes; when Rotated, x and z are negated so the shot starts on
	/// the side the fighter faces.
	/// </summary>
	private Vector3 fireballPoint = new Vector3(0, 0.5f, 0.5f);

	public float MaxChargeTime = 3;

	Fighter Enemy;

	public GameObject Explosion;
	public GameObject Smoke;

	private float deathTime = 1;

	public int MaxHealth = 100;
	private float DeathDown = -0.6f;
	private float DeathDownSpeed = 0.5f;

	public bool AI;
	public bool AIDecrease;

	public bool Rotated;
	public bool DeathToDown;
	public bool Blocked;
	float blockTimer;


	public int Health
	{
		get
		{
			return health;
		}
	}

	/// <summary>
	/// TakeDamage subtracts without clamping, so health can go below zero; any value at or below
	/// zero counts as inactive.
	/// </summary>
	public bool Active
	{
		get
		{
			return health > 0;
		}
	}

	public Animation Anim;

	Vector3 startPosition;

	int health;

	bool inAir;
	bool up;

	bool attacked;
	bool second_attacked;
	bool damageDealed;
	bool death;

	float fireballTimer;
	float fireballshootTimer;
	bool magic;

	bool stand;

	/// <summary>
	/// Alternates between the two basic attack clips, and the opponent's TakeDamage reads it to
	/// choose which hit reaction to play.
	/// </summary>
	public bool left;

	bool chargeStarted;
	float chargeTimer;

	public bool Movable;

	float deathTimer;

	public Transform RightHand;

	/// <summary>
	/// Seconds until Update falls back to Stand; it is set when a clip starts and counted down
	/// every frame.
	/// </summary>
	float lastAnimationTimer;

	public Rigidbody[] Rigidbodies;

	void Start () {

		startPosition = transform.position;

		if(AIDecrease && AI)
		{
			// An AI fighter with AIDecrease has its health divided by 1.5 and truncated, so 100
			// becomes 66.
			MaxHealth = (int)(MaxHealth / 1.5F);
		}

		health = MaxHealth;
		// Enemy is set only here, and every attack and facing check dereferences it.
		Enemy = FightingInterface.Instance.GetEnemy(this);

		Anim.Play("Stand");

		// Speeds up every clip except Stand, so with AnimationSpeed above 1 attacks reach their
		// damage point sooner.
		if(AnimationSpeed != 1)
		{
			foreach(AnimationState state in Anim)
			{
				if(state.name != "Stand")
				{
					state.speed = AnimationSpeed;
				}
			}
		}

		// Body parts start kinematic so they follow the animation until DoDeath releases them.
		foreach(Rigidbody body in Rigidbodies)
		{
			body.velocity = Vector3.zero;
			body.isKinematic = true;
		}

	}

	public void AddHealth(int added)
	{
		health += added;
	}

	void Update () {

		// Once dead, the fighter skips all timers, turning and attacks.
		if(death)
		{
			Death();
			return;
		}

		if(Blocked)
		{
			// A block lasts BlockTime seconds counted here, then plays the recovery clip, whose
			// length becomes the new countdown.
			if(blockTimer > BlockTime)
			{
				Anim.Play("BackFromBlockToStand");
				lastAnimationTimer = Anim["BackFromBlockToStand"].length;
				Blocked = false;
			}
			else
			{
				blockTimer += Time.deltaTime;
			}
		}
		
		if(lastAnimationTimer <= 0)
		{
			Anim.Play("Stand");
		}
	
		// Turns 180 degrees when the opponent has moved behind, but never in mid-jump.
		if(!EnemyInFront() && !inAir)
		{
			Rotate();
		}

		if(magic)
		{
			// The fireball launches FireballShootTime seconds after magic is set, and it flies
			// backward when Rotated.
			if(fireballshootTimer > FireballShootTime)
			{
				fireballshootTimer = 0;
				magic = false;
				GameObject fireballObject = Instantiate(Fireball, transform.position + (Rotated ? 
				                                                                  new Vector3(-fireballPoint.x, fireballPoint.y,-fireballPoint.z) : fireballPoint), Fireball.transform.rotation) as GameObject;
				fireballObject.GetComponent<Fireball>().Inverse = Rotated;
			}
			else
			{
				fireballshootTimer += Time.deltaTime;
			}
		}

		if(fireballTimer <= FireballTime)
		{
			fireballTimer += Time.deltaTime;
		}

		if(inAir)
		{
			Jump();
		}

		if(attacked)
		{
			Attack();
		}

		if(second_attacked)
		{
			SecondAttack();
		}

		lastAnimationTimer-= Time.deltaTime;

		if(chargeStarted)
		{
			// Spawns a charge effect in the hand when the truncated hundredths of chargeTimer are
			// a multiple of 10, so 0.10 to 0.109 s gives 10; whether a frame lands in that window
			// depends on frame timing.
			if(((int)(chargeTimer*100))%10 == 0)
			{
				Instantiate(Explosion, RightHand.position, transform.rotation);
			}
			chargeTimer += Time.deltaTime;

			// A charge that is held past MaxChargeTime is released automatically.
			if(chargeTimer> MaxChargeTime)
			{
				Decharge();
			}
		}

	}

	void Death()
	{
		// Same sampling as the charge effect, with a window that opens every 0.11 s at a random
		// body part.
		if(((int)(deathTimer*100))%11 == 0)
		{
			Instantiate(Explosion, Rigidbodies[Random.Range(0, Rigidbodies.Length)].transform.position, transform.rotation);
		}

		// After deathTime seconds, every body part is stopped and frozen kinematic where it fell,
		// and this repeats on each later frame.
		if(deathTimer > deathTime)
		{
			foreach(Rigidbody body in Rigidbodies)
			{
				if(body.isKinematic)
				{
					body.isKinematic = false;
				}
				
				body.velocity = Vector3.zero;
				body.isKinematic = true;
				
				
				
			}
		}
		else
		{
			deathTimer += Time.deltaTime;
		}
	}

	/// <summary>
	/// Facing comes from the y angle: strictly between 5 and 355 degrees counts as facing -z,
	/// otherwise +z. The opponent is behind when it is more than BasicAttackDistance/5 past this
	/// fighter on the far side, which is 0.3 for a distance of 1.5.
	/// </summary>
	bool EnemyInFront()
	{
		if(transform.rotation.eulerAngles.y + 5 < 360)
		{
			if(transform.rotation.eulerAngles.y - 5 > 0)
			{
				if(Enemy.transform.position.z - BasicAttackDistance/5 > transform.position.z)
				{
					return false;
				}
				return true;
			}
		}

		if(Enemy.transform.position.z + BasicAttackDistance/5 < transform.position.z)
		{
			return false;
		}
		return true;

	}

	void Rotate()
	{
		transform.Rotate(new Vector3(0, 180, 0));
		// EnemyInFront reads the actual rotation, while fireball placement and direction read this
		// flag, so the two are flipped together.
		Rotated = !Rotated;

	}

	void Jump()
	{
		
		// The speed factor tracks the remaining height: with JumpHeight 2 it is 2.1 at the ground
		// and 0.1 at the peak, so the rise slows near the top and the fall speeds up toward the
		// ground.
		float coef = 0.1f+(JumpHeight-transform.position.y);
		if(transform.position.y > JumpHeight)
		{
			up = false;
		}
		if(up)
		{
			transform.position += transform.up * JumpSpeed * Time.deltaTime * coef;
		}
		else if(transform.position.y > 0)
		{
			transform.position -= transform.up * JumpSpeed * Time.deltaTime  * coef;
		}
		else
		{
			// Snaps to y = 0 and ends the jump once the fighter reaches or passes the ground.
			transform.position -= new Vector3(0, transform.position.y, 0);
			inAir = false;
		}
	}

	void Attack()
	{
		// Polled every frame while attacked is set. After the clip stops, the recovery clip plays
		// and the flag clears. While the clip plays, one hit lands after its halfway point,
		// guarded by damageDealed.
		if(!TwoBasicAttacks)
		{
			if(!Anim.IsPlaying("BasicAttack"))
			{
				if(!Anim.IsPlaying("Death"))
				{
				
					Anim.Play("BackFromAttackToStand");
					lastAnimationTimer = Anim["BackFromAttackToStand"].length;
				}
				attacked = false;
				return;
			}
			else
			{
				if(Anim["BasicAttack"].normalizedTime > 0.5f && !damageDealed)
				{
					DealDamage(BasicAttackDamage);
					damageDealed = true;
				
				}
			}
		}
		else
		{
			if(!Anim.IsPlaying("BasicAttack1") && !Anim.IsPlaying("BasicAttack2"))
			{
				Anim.Play("BackFromAttackToStand");
				lastAnimationTimer = Anim["BackFromAttackToStand"].length;
				attacked = false;
			}
			else
			{
				// Both clips are checked because either one may be playing, and damageDealed keeps
				// this to one hit per attack.
				if(Anim["BasicAttack1"].normalizedTime > 0.5f && !damageDealed)
				{
					Instantiate(Explosion, Enemy.transform.position + new Vector3(0, 0.75f, 0), Enemy.transform.rotation);
					DealDamage(BasicAttackDamage);
					damageDealed = true;
					
				}

				if(Anim["BasicAttack2"].normalizedTime > 0.5f && !damageDealed)
				{
					Instantiate(Explosion, Enemy.transform.position + new Vector3(0, 0.75f, 0), Enemy.transform.rotation);
					DealDamage(BasicAttackDamage);
					damageDealed = true;
					
				}
			}
		}

	}

	void SecondAttack()
	{
		if(!Anim.IsPlaying("SecondAttack"))
		{
			second_attacked = false;
			return;
		}
		else
		{
			if(Anim["SecondAttack"].normalizedTime > 0.5f && !damageDealed)
			{
				Instantiate(Explosion, Enemy.transform.position, Enemy.transform.rotation);
				DealDamage(SecondAttackDamage);
				damageDealed = true;
				
			}
		}
	}

	void DealDamage(int damage)
	{
		// A hit lands only if the 3D distance between the fighters is under BasicAttackDistance at
		// the moment of damage.
		if(Vector3.Distance(transform.position, Enemy.transform.position) < BasicAttackDistance)
		{
			Enemy.TakeDamage(damage);
		}
	}

	public void MoveForward()
	{
		if(!Movable)
		{
			return;
		}
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}

		// The walk clip and sound start only when no walk clip is running, so holding a move does
		// not restart them every frame.
		if(!Anim.IsPlaying("StartWalk") && !Anim.IsPlaying("Walk"))
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.MoveSound[FightingInterface.GetIndex(this)]);
			Anim.Play("Walk");
		}
		Vector3 moveVector = transform.forward * Speed * Time.deltaTime;
		// FightingInterface decides whether the new position is allowed; if it is refused, the
		// fighter stays put for this frame.
		if(FightingInterface.Instance.CanMove(transform.position + moveVector))
		{
			transform.position += moveVector;
		}
	}

	public void MoveBackward()
	{
		if(!Movable)
		{
			return;
		}
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}
	
		if(!Anim.IsPlaying("StartWalk") && !Anim.IsPlaying("Walk"))
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.MoveSound[FightingInterface.GetIndex(this)]);
			Anim.Play("Walk");
		}
		Vector3 moveVector = -transform.forward * Speed * Time.deltaTime;
		if(FightingInterface.Instance.CanMove(transform.position + moveVector))
		{
			transform.position += moveVector;
		}
	}

	public void TakeDamage(int damage)
	{

		if(!Blocked)
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.DamageSound[FightingInterface.GetIndex(this)]);
			health -= damage;
		}
		else
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.BlockSound[FightingInterface.GetIndex(this)]);
			// Blocked damage is scaled and truncated, so 25 at 0.25 gives 6.
			health -= (int)(damage * BlockReduction);
		}
		// A charging fighter keeps its charge clip instead of playing a hit reaction. The reaction
		// clip depends on the attacker's left flag.
		if(!chargeStarted)
		{
			if(Enemy.left)
			{
				Anim.Play("GetDamage1");
				lastAnimationTimer = Anim["GetDamage1"].length;
			}
			else
			{
				Anim.Play("GetDamage2");
				lastAnimationTimer = Anim["GetDamage2"].length;
			}
		}	
		// Screen feedback is given only for the non-AI fighter.
		if(!AI)
		{
			FightingInterface.Instance.AttackEffect();
		}
	}

	public void Respawn()
	{
		// Restores position, health and pose only; flags such as death, Blocked or attacked are
		// left as they were.
		transform.position += startPosition - transform.position;
		health = MaxHealth;
		Anim.Play("Stand");
	}

	public void DoJump()
	{
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}
		// Ignored in mid-jump; Update then runs Jump every frame until landing.
		if(!inAir)
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.JumpSound);
			Anim.Play("Jump");
			inAir = true;
			up = true;
		}
	}

	public void DoAttack()
	{
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}
		// A new basic attack is refused until Attack has seen the previous clip end and cleared
		// attacked.
		if(!attacked)
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.AttackSound[FightingInterface.GetIndex(this)]);

			if(TwoBasicAttacks)
			{
				if(left)
				{
					Anim.Play("BasicAttack1");
					lastAnimationTimer = Anim["BasicAttack1"].length;
					
				}
				else
				{
					Anim.Play("BasicAttack2");
					lastAnimationTimer = Anim["BasicAttack2"].length;
				}
				// With left true, BasicAttack1 plays and the next press plays BasicAttack2.
				left = !left;
			}
			else
			{
				Anim.Play("BasicAttack");
				lastAnimationTimer = Anim["BasicAttack"].length;
			}
			attacked = true;
			// Cleared so the new attack can land its one hit; DoSecondAttack and both attack
			// pollers share this flag.
			damageDealed = false;
		}
	}

	public void DoSecondAttack()
	{
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}
		if(!second_attacked)
		{
			SoundPlayer.PlaySound(FightingInterface.Instance.SecondAttackSound[FightingInterface.GetIndex(this)]);
			Anim.Play("SecondAttack");
			lastAnimationTimer = Anim["SecondAttack"].length;
			second_attacked = true;
			damageDealed = false;
		}
	}

	public void DoBlock()
	{
		if(FightingInterface.Instance.roundEnd)
		{
			return;
		}
		if(!Blocked)
		{
			Anim.Play("Block");
			// Keeps Stand from taking over during the block, since BlockTime plus one second
			// outlasts it; the recovery clip resets the timer when it plays.
			lastAnimationTimer = BlockTime + 1;
			Blocked = true;
			blockTimer = 0;
		}
	}

	public void DoDeath()
	{
		// Stops animation entirely and releases every body part to physics, pushing it along z
		// (+300 for AI, -300 otherwise) with smoke at each part.
		Anim.Stop();
		death = true;
		Anim.enabled = false;
		lastAnimationTimer = 1000;
		foreach(Rigidbody body in Rigidbodies)
		{
			body.isKinematic = false;
			body.AddForce(new Vector3(0, 0, AI ? 300 : -300));
			Instantiate(Smoke, body.transform.position, body.transform.rotation);
		}
	}

	public void Stand()
	{
		Anim.Play("Stand");
	}

	public void DoMagic()
	{
		// The first call starts a charge. A later call releases it only when neither the charge
		// clip nor the release clip is playing, and Update also releases it after MaxChargeTime.
		if(!chargeStarted)
		{
			Anim.Play("PowerAttack");
			lastAnimationTimer = MaxChargeTime;
			chargeStarted = true;
			chargeTimer = 0;
		}
		else
		{
			if(!Anim.IsPlaying("PowerAttack") && !Anim.IsPlaying("BasicAttack2"))
			{
				Decharge();
			}
		}
	}

	void Decharge()
	{
		Instantiate(Explosion, Enemy.transform.position + new Vector3(0, 0.75f, 0), Enemy.transform.rotation);	
		chargeStarted = false;
		Anim.Play("BasicAttack2");
		lastAnimationTimer = Anim["BasicAttack2"].length;
		// Damage grows with charge time: a base of 15 held for 2 s gives 15 + 30 = 45, and it
		// still needs the opponent in range.
		DealDamage(BasicAttackDamage + (int)(BasicAttackDamage * chargeTimer));
	}

}
