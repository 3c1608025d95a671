/*
 * Controls one ball. It rides on the player bar ("linked") until it is launched, and then
 * `FixedUpdate` holds its speed within a layer-based range and keeps either axis from becoming too
 * flat. Hitting the bottom wall resets the ball, deactivates it and reports the loss to the board.
 */
using UnityEngine;

public class ball_script : MonoBehaviour {

	private Vector3 start_vector;
	public float curSpeed;

	private Transform balltransform;
	private int mylayer;
	private Vector3 start_velocity = Vector3.zero;

	private float baseSpeed = 430f;
	public float minSpeed = 430;
	public float maxSpeed = 430;

	public bool isActive = true;
	private bool islinkball = true;

	public BALL_STATE state;
	private tk2dSprite ballsprite;

	public GameObject particle;

	void Awake() 
	{
		balltransform = transform;
		ballsprite = GetComponent<tk2dSprite>();
	}

	public void Add_Ball(Vector3 _pos, Vector3 _velocity)
	{
		balltransform.position = new Vector3(_pos.x, _pos.y, balltransform.position.z);

		_velocity.x = -_velocity.x;
		// Forces the launch direction upward and adds a random 0–79 to the vertical speed.
		_velocity.y = Mathf.Abs(_velocity.y) + Random.Range(0, 80);
		start_velocity = _velocity;

		Set_Active(true);
		// `Set_Active(true)` links the ball to the bar, and `Start_Ball` unlinks it again, so an
		// added ball launches at once.
		Start_Ball();
	}

	public void Start_Ball()
	{
		tk2dButton itemActiveButton = GameObject.Find("20_item_button").GetComponent<tk2dButton>();
		itemActiveButton.enabled = true;

		islinkball = false;

		rigidbody.velocity = Vector3.zero;
		// A zero start velocity means the ball is a fresh or reset one, so it is pushed with the
		// force vector chosen in `ResetBall`.
		if(start_velocity == Vector3.zero)
		{
			rigidbody.AddRelativeForce(start_vector);
		}
		else
		{
			rigidbody.velocity = start_velocity;
		}
	}

	public void Init_Ball(int _layer, bool _isactive)
	{
		mylayer = _layer;

		Init_Speed(_layer);
		ResetBall(_layer);
		Set_Active(_isactive);
	}

	public void Init_Speed(int _layer)
	{
		// Layer 2 gives a minimum of 470 and a maximum of 480.
		minSpeed = baseSpeed + _layer * 20;
		maxSpeed = minSpeed + 10;
	}

	public Vector3 Get_Velocity()
	{
		return rigidbody.velocity;
	}

	public void Stop_Ball()
	{
		rigidbody.velocity = Vector3.zero;
	}

	private float Get_PlayMaxSpeed()
	{
		return maxSpeed + BaseGame.boardcontrol.m_ballSpeed * 2.5f;
	}

	private float Get_PlayMinSpeed()
	{
		return minSpeed + BaseGame.boardcontrol.m_ballSpeed * 2.5f;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		if (BaseGame.game_state == GAME_STATE.GAME && isActive)
		{
			if (islinkball)
			{
				// A linked ball sits 25 units to the side its launch direction points to, and it
				// keeps its own height.
				if( start_vector.x > 0.0f)
				{
					balltransform.position = new Vector3(bar_script.obj_player.position.x + 25.0f, balltransform.position.y, balltransform.position.z);
				}
				else
				{
					balltransform.position = new Vector3(bar_script.obj_player.position.x - 25.0f, balltransform.position.y, balltransform.position.z);
				}
				if(gameObject.name == "ball_5")
				{
					Debug.Log(gameObject.name + " rigidbody.velocity = " + rigidbody.velocity + " curSpeed = " + curSpeed + " islinkball = " + islinkball);
				}
			}
			else
			{
				curSpeed = Vector3.Magnitude(rigidbody.velocity);
				if(gameObject.name == "ball_5")
				{
					Debug.Log(gameObject.name + " rigidbody.velocity = " + rigidbody.velocity + " curSpeed = " + curSpeed + " islinkball = " + islinkball);
				}
				if(curSpeed > Get_PlayMaxSpeed())
				{
					// Dividing by `curSpeed / min` rescales the velocity to exactly the minimum
					// speed. For example, with min 430, max 440 and a current speed of 500, the
					// ball slows to 430.
					rigidbody.velocity /= curSpeed / Get_PlayMinSpeed();
				}
				else if(curSpeed < Get_PlayMinSpeed() && curSpeed > 0.00001f)
				{
					rigidbody.velocity /= curSpeed / Get_PlayMinSpeed();
				}
				else if(curSpeed == 0.0f)
				{
					rigidbody.velocity = Vector3.up;
				}
				
				if(rigidbody.velocity!= Vector3.zero)
				{
					// A near-horizontal path is made steeper: a vertical speed of 20 becomes 100,
					// and 0 becomes a random value up to ±4. The change in magnitude is corrected
					// on the next step.
					if(rigidbody.velocity.y < 70 && rigidbody.velocity.y > -70)
					{
						if(rigidbody.velocity.y == 0.0f)
						{
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, Random.Range(-4f, 4f), rigidbody.velocity.z);
						}
						else
						{
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y * 5, rigidbody.velocity.z);
						}
					}
				}
				
				if(rigidbody.velocity!= Vector3.zero)
				{
					// Does the same for near-vertical motion, using a band of ±45.
					if(rigidbody.velocity.x < 45 && rigidbody.velocity.x > -45)
					{
						if(rigidbody.velocity.x == 0.0f)
						{
							rigidbody.velocity = new Vector3(Random.Range(-4f, 4f), rigidbody.velocity.y, rigidbody.velocity.z);
						}
						else
						{
							rigidbody.velocity = new Vector3(rigidbody.velocity.x * 5, rigidbody.velocity.y, rigidbody.velocity.z);
						}
					}
				}
			}
		}
	}

	public void Set_State(BALL_STATE _state)
	{
		state = _state;

		switch(state)
		{
		case BALL_STATE.NORMAL:
			ballsprite.SetSprite("ball1");

			ParticleEmitter foo = particle.GetComponent<ParticleEmitter>();
			foo.minSize = 30;
			foo.maxSize = 35;
			foo.minEmission = 10;
			foo.maxEmission = 50;

			Texture2D TForeGround1 = Resources.Load("Star02") as Texture2D;
			particle.renderer.material.mainTexture = TForeGround1;
			break;

		case BALL_STATE.FIRE:
			ballsprite.SetSprite("ball2");

			ParticleEmitter foo1 = particle.GetComponent<ParticleEmitter>();
			foo1.minSize = 25;
			foo1.maxSize = 35;
			foo1.minEmission = 5;
			foo1.maxEmission = 500;

			Texture2D TForeGround2 = Resources.Load("fire4") as Texture2D;
			particle.renderer.material.mainTexture = TForeGround2;
			break;
		}
	}

	public bool Get_ActiveLink()
	{
		return isActive && islinkball;
	}

	public bool Get_Active()
	{
		return isActive;
	}

	public void Set_Link()
	{
	}

	public void hideParticle()
	{
		particle.SetActive(false);
	}

	public void showParticle()
	{
		particle.SetActive(true);
	}

	private void Set_Active(bool _isactive)
	{
		isActive = _isactive;
		// Activation always re-links the ball to the bar until `Start_Ball` runs.
		islinkball = isActive;
		if(isActive)
		{
			ballsprite.renderer.enabled = isActive;
			ballsprite.transform.collider.enabled = true;

			particle.SetActive(true);
		}
		else
		{
			// Clearing the stored velocity makes the next launch use the force path.
			start_velocity = Vector3.zero;
			ballsprite.renderer.enabled = isActive;
			ballsprite.transform.collider.enabled = false;

			particle.SetActive(false);
		}
	}

	public void MissedBall()
	{
		ResetBall(mylayer);
		Set_Active(false);

		BaseGame.boardcontrol.Lost_MyBall();
	}

	private void ResetBall(int _layer)
	{
		if(bar_script.obj_player != null)
		{
			// Places the ball 38 units above the bar and shifts its depth by 22 per layer. If
			// there is no player bar, the position is not changed.
			balltransform.position = new Vector3(bar_script.obj_player.position.x, bar_script.obj_player.position.y + 38.0f, bar_script.obj_player.position.z + 34.0f - _layer * 22);
		}
		float[] x_speed = {-0.8f, 0.8f};
		start_vector = Vector3.zero;
		// Picks the left or right launch direction at random, with equal weight.
		start_vector.x = x_speed[Random.Range(0, 2)];
		start_vector.y = 1.5f;
		rigidbody.velocity = Vector3.zero;

		Set_State(BALL_STATE.NORMAL);
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name == "wall_bottom")
		{
			MissedBall();
		}
	}
}
