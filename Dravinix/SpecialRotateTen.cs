/*
 * Runs a scripted stunt for a flying player, one frame at a time, through three entry points: a
 * horizontal roll, an upward vertical flip and a downward pull. specialInit must run first. It
 * picks the branch from playerControl.isHorizonMove and isLeftMove, and it records the position,
 * rotation and camera-offset parenting that later frames rely on. Each frame moves thisTransform
 * forward by playerSpeed and sideways by leftSpeed. It then eases the model, the camera offset and
 * the zoom values with SmoothDamp or Lerp, and moves on when an angle threshold or a step
 * condition is met. At the end of a stunt, reset helpers clear the shared velocity fields and
 * specialRotated, then call playerControl.setSpecialReset.
 */
using UnityEngine;

public class SpecialRotateTen : SpecialRotate
{
	public Transform thisTransform;
	private Transform playerTempTF;
	private Transform modelTF;
	private Transform cameraOffsetTF;
	private Transform cameraOffsetTempTF;
	private PlayerControl5 playerControl;
	private FlyControl flyControl;
	private ZoomCameraCombine zoomCameraCombine;
	
	/// <summary>
	/// Only z is read here. Half of it (360 with the default) is the roll angle that ends the first
	/// phase of the horizontal stunt.
	/// </summary>
	public Vector3 specialMoveScale = new Vector3(180, 0, 720);
	/// <summary>
	/// SmoothDamp velocity state for specialRotated, shared by the horizontal and downward stunts
	/// and cleared by their resets.
	/// </summary>
	private Vector3 specialRotateVelocity = Vector3.zero;
	/// <summary>
	/// Shared by setModelPositionOne and by the vertical camera-offset position easing, so the two
	/// modes must not run on the same frame without a reset between them.
	/// </summary>
	private Vector3 srcVelocity = Vector3.zero;
	private Vector3 srcVelocity2 = Vector3.zero;
	/// <summary>
	/// SmoothDamp velocity for easing leftSpeed to zero during the roll.
	/// </summary>
	private float playerTempSpeedVelocity;
	/// <summary>
	/// Angular SmoothDamp velocity shared by the camera-offset rotation easing and the pull reset;
	/// zeroed whenever one of them reaches its target.
	/// </summary>
	private Vector3 srcAngleVelocity = Vector3.zero;
	
	//-------------角度翻转

	public Vector3 balanceRotate = Vector3.zero;

	//------------角度上漂控制

	public bool isVerticleSpecialRotateAngleOver = false;
	/// <summary>
	/// Time.time stamp taken when the downward pitch passes its end angle;
	/// isVerticalSpeedStaticTime stays true for verticalSpeedStaticTime seconds after it.
	/// </summary>
	private float verticalSpeedStartTime;
	//停止飞行器上下旋转，防止跟随摄像机出现广告旋转
	private float verticalSpeedStaticTime = 0.25f;

	//每次按轨迹释放后，渐渐恢复自动调整手柄机制,处理油门失灵问题

	public bool isAutoAdjustOver = true;
	private float autoAdjustTime = 120;
	private float autoAdjustTimeVelocity;
	private Vector3 autoAdjustVelocity = Vector3.zero;
	
	//脱离特技时，其他参数初始化

	private Vector3 cameraZoomVelocity = Vector3.zero;

	/// <summary>
	/// x is the largest sideways drift of the model and z is the forward offset at that drift;
	/// getModelDestOffsetOne joins the two with a parabola.
	/// </summary>
	public Vector3 playerOffset = new Vector3(15f, 0f, 30f); 
	/// <summary>
	/// Roll angle at which the sideways drift reaches playerOffset.x.
	/// </summary>
	public float testAngle = 180;
	//7-23新增，在特技的过程中，当位置不在左右位置时，等转完360度特技时，恢复参数，先让角色回到正中间
	public Vector3 modelDestPosTwo = new Vector3(0f, 0, 10);
	private Vector3 playerMoveVector = Vector3.zero;
	private Vector3 lastPlayerPosition = Vector3.zero;
	/// <summary>
	/// Start rotation; in the upward flip specialRotated is applied on top of it, so the euler
	/// values are offsets from the pose at init.
	/// </summary>
	private Quaternion lastPlayerRotation = Quaternion.identity;
	private bool isSetVerticalPullCameraRotateResetOver;
	private Vector3 cameraOffsetResetVelocity = Vector3.zero;

	/// <summary>
	/// State index for the upward flip, 0 to 3; setPlayerVerticleReset returns it to 0.
	/// </summary>
	private int step = 0;
	private float stepTime;

	/// <summary>
	/// Caches every reference the other methods use, so it must run before specialInit. modelTF is
	/// the child named "FighterRotate"; if Find returns null, later frames throw.
	/// </summary>
	public override void initTransfomrAndScript (ExecuteOrder executeOrderPara)
	{
		executeOrder = executeOrderPara;

		thisTransform = executeOrder.thisTransform;
		playerTempTF = executeOrder.playerTempTF;
		modelTF = executeOrder.modelTF.Find("FighterRotate");
		cameraOffsetTF = executeOrder.cameraOffsetTF;
		cameraOffsetTempTF = executeOrder.cameraOffsetTemp;
		playerControl = executeOrder.playerControl;
		flyControl = playerControl.flyControl;
		zoomCameraCombine = executeOrder.zoomCameraCombine;
	}

	/// <summary>
	/// Prepares one of three stunts: horizontal when isHorizonMove, otherwise upward when
	/// isLeftMove, otherwise downward.
	/// </summary>
	public override void specialInit ()
	{
		if(playerControl.isHorizonMove)
		{
			if(playerControl.isLeftMove)
			{
				// Starts the roll with a sideways kick of 150 units/s; doPlayerHorizonRotate damps
				// it back to 0.
				playerControl.leftSpeed = -150f;
			}
			else
			{
				playerControl.leftSpeed = 150f;
			}
			//水平参数
			srcVelocity = Vector3.zero;
			srcVelocity2 = Vector3.zero;
			
			// Aligns playerTempTF with the model so the roll angle is added to the model's current
			// attitude.
			playerTempTF.rotation = modelTF.rotation;
			playerTempTF.position = modelTF.position;
		}
		//垂直特技
		else if (playerControl.isLeftMove)
		{
			// Target orientation: the current rotation turned 180 degrees about x, with 180 then
			// added to the z of the resulting euler angles. The camera pivot and the auto-adjust
			// helpers aim at it.
			balanceRotate = (thisTransform.rotation * Quaternion.Euler(180, 0, 0)).eulerAngles + new Vector3(0, 0, 180);

			//垂直参数
			isVerticleSpecialRotateAngleOver = false;
			autoAdjustTime = 120;
			autoAdjustTimeVelocity = 0;
			
			// Detaches the camera offset so it stays in world space while the player flips.
			// setCameraOffsetEqualPlayer then carries it along by the player's displacement, which
			// needs lastPlayerPosition seeded here.
			cameraOffsetTF.parent = null;
			lastPlayerPosition = thisTransform.position;
			lastPlayerRotation = thisTransform.rotation;
			
			playerTempTF.rotation = Quaternion.Euler(balanceRotate);
			// Parents the temporary offset under playerTempTF and copies the camera offset's world
			// pose into it.
			cameraOffsetTempTF.parent = playerTempTF;
			cameraOffsetTempTF.position = cameraOffsetTF.position;
			cameraOffsetTempTF.rotation = cameraOffsetTF.rotation;
		}
		//初始化公共变量
		else
		{
			isVerticleSpecialRotateAngleOver = false;
			cameraOffsetTF.parent = null;
			lastPlayerPosition = thisTransform.position;
		}
	}

	/// <summary>
	/// Per-frame entry for the horizontal roll: player motion first, then the camera follow.
	/// </summary>
	public override void setHorizenSpecialRotate ()
	{
		doPlayerHorizon();
		doCameraHorizon();
	}

	
	private void doPlayerHorizon()
	{
		doPlayerHorizonRotate();
		doPlayerHorizonPosition();
		// Local-space move applied after the model pose is set, so the player keeps flying forward
		// during the roll.
		thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);
	}
	
	private void doPlayerHorizonRotate()
	{
		Vector3 srcAcc = playerControl.currentAcceleration;
		flyControl.setGravityMove(srcAcc, true);
		// First phase, up to half of specialMoveScale.z. The SmoothDamp target sits 5 degrees past
		// that bound, so the angle really crosses it in finite time instead of creeping toward it.
		// After that, fighter control switches to modelTF.
		if(specialRotated.z <= specialMoveScale.z / 2f)
		{
			flyControl.setFighterLocal(playerTempTF, srcAcc, 160f);
			playerControl.leftSpeed = Mathf.SmoothDamp(playerControl.leftSpeed, 0f, ref playerTempSpeedVelocity, 0.5f);
			
			specialRotated.z = Mathf.SmoothDamp(specialRotated.z, specialMoveScale.z / 2f + 5f, ref specialRotateVelocity.z, 0.68f);
			if(playerControl.isLeftMove)
			{
				// A left roll subtracts the angle about z and a right roll adds it.
				modelTF.localEulerAngles = playerTempTF.localEulerAngles - new Vector3(0, 0, specialRotated.z);
			}
			//右移
			else
			{
				modelTF.localEulerAngles = playerTempTF.localEulerAngles + new Vector3(0, 0, specialRotated.z);
			}
		}
		else
		{
			flyControl.setFighterLocal(modelTF, srcAcc, 160f);
		}
	}
	
	private void doPlayerHorizonPosition()
	{
		// The position path switches at 320, before the roll finishes at 360, so the model is
		// already moving back to centre as the roll ends.
		if(this.specialRotated.z <= 320f)
		{
			setModelPositionOne();
			
			setZoomCameraUp(-5f, 0.5f);
			
		}
		//第二段调整路线，此时正在调整至初始位置，零点模型位置欲相机偏转，360-385度
		//模型修正位置
		else 
		{
			setModelPositionTwo();
			
			setZoomCameraUp(0f, 0.5f);
		}
	}
	//摄像机位置
	private void doCameraHorizon()
	{
		flyControl.DoGeneralFollow();
	}
	//0-360度;
	
	private void setModelPositionOne()
	{
		// Eases x and z toward the point on the parabola for the current roll angle, taking about
		// 0.2 s; y is left unchanged.
		Vector3 modelDestOffset = getModelDestOffsetOne(this.specialRotated.z);
		Vector3 modelPositionOne = this.modelTF.localPosition;
		float needTime = 0.2f;
		modelPositionOne.x = Mathf.SmoothDamp(modelPositionOne.x, modelDestOffset.x, ref srcVelocity.x, needTime);
		modelPositionOne.z = Mathf.SmoothDamp(modelPositionOne.z, modelDestOffset.z, ref srcVelocity.z, needTime);
		modelTF.localPosition = modelPositionOne;
	}
	
	
	/// <summary>
	/// With playerOffset (15,0,30) and testAngle 180: at 90 degrees x = 7.5, a = 30/225 ≈ 0.133 and
	/// z = 0.133 × 56.25 = 7.5; at 180 degrees x = 15 and z = 30. Larger angles are clamped to
	/// those values. A left move mirrors x.
	/// </summary>
	private Vector3 getModelDestOffsetOne(float specialRotatedZ)
	{
		Vector3 modelDestOffset = Vector3.zero;
		//零度-90测试方案
		modelDestOffset.x = this.playerOffset.x / testAngle * specialRotatedZ;
		if(playerControl.isLeftMove == true)
		{
			modelDestOffset.x = -modelDestOffset.x;
		}
		modelDestOffset.x = Mathf.Clamp(modelDestOffset.x, -this.playerOffset.x, this.playerOffset.x);
		float a = this.playerOffset.z / Mathf.Pow(this.playerOffset.x, 2);
		modelDestOffset.z = a * Mathf.Pow(modelDestOffset.x, 2);
		modelDestOffset.z = Mathf.Clamp(modelDestOffset.z, -this.playerOffset.z, this.playerOffset.z);
		return modelDestOffset;
	}
	
	/// <summary>
	/// Eases the model to modelDestPosTwo, with z taking 1.5 times as long. Once x and y are each
	/// within 2 units, it ends the stunt; z is not checked.
	/// </summary>
	private void setModelPositionTwo()
	{
		
		float needTime = 0.4f;
		Vector3 modelPositionTwo = this.modelTF.localPosition;
		modelPositionTwo.x = Mathf.SmoothDamp(modelPositionTwo.x, modelDestPosTwo.x, ref srcVelocity2.x, needTime);
		modelPositionTwo.y = Mathf.SmoothDamp(modelPositionTwo.y, modelDestPosTwo.y, ref srcVelocity2.y, needTime);
		modelPositionTwo.z = Mathf.SmoothDamp(modelPositionTwo.z, modelDestPosTwo.z, ref srcVelocity2.z, needTime * 1.5f);
		modelTF.localPosition = modelPositionTwo;
		
		if(Mathf.Abs(modelPositionTwo.x - modelDestPosTwo.x) < 2f 
		   && Mathf.Abs(modelPositionTwo.y - modelDestPosTwo.y) < 2f)
		{
			
			// Hands the current easing velocity to flyControl so its position follow carries on
			// without a jump.
			flyControl.fighterLocalPositionVelocity = srcVelocity2;
			
			setHozirontalReset();
		}
	}
	
	/// <summary>
	/// Example with playerOffset (15,0,30): at 300 degrees x = 15/120 × 60 = 7.5, a = 15/100 = 0.15
	/// and z = sqrt(7.5/0.15) + 20 ≈ 27.07. From 360 degrees on, x = 0 and z = 20.
	/// </summary>
	private Vector3 getModelDestOffsetTwo(float specialRotatedZ)
	{
		Vector3 modelDestOffset = Vector3.zero;
		//零度-90测试方案
		modelDestOffset.x = playerOffset.x / 120f * (360f - specialRotatedZ);
		modelDestOffset.x = Mathf.Clamp(modelDestOffset.x, 0, playerOffset.x);
		//勾股定理，求一边 z=x的平方 /高度
		float a = playerOffset.x / Mathf.Pow(playerOffset.z - 20f, 2);
		modelDestOffset.z = Mathf.Sqrt(modelDestOffset.x / a) + 20f;
		modelDestOffset.z = Mathf.Clamp(modelDestOffset.z, 0, playerOffset.z);
		if(playerControl.isLeftMove == true)
		{
			modelDestOffset.x = -modelDestOffset.x;
		}
		
		return modelDestOffset;
	}
	
	/// <summary>
	/// Clears local state first, then tells playerControl the stunt is over.
	/// </summary>
	private void setHozirontalReset()
	{
		setCameraHorizonReset();
		setPlayerHorizonReset();
		
		playerControl.setSpecialReset();
	}
	
	//摄像机变量
	private void setCameraHorizonReset()
	{
		this.srcVelocity = Vector3.zero;
		// Puts the roll pivot back to an identity local pose for the next stunt.
		playerTempTF.localPosition = new Vector3(0f, 0f, 0f);
		playerTempTF.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	//运动位置变量
	private void setPlayerHorizonReset()
	{
		this.specialRotated = Vector3.zero;
		this.specialRotateVelocity = Vector3.zero ;
		this.isAutoAdjustOver = true;
		this.playerTempSpeedVelocity = 0;
	}
	
	/// <summary>
	/// Ends the upward flip; setPlayerVerticleReset also returns step to 0, so the next flip starts
	/// from the beginning.
	/// </summary>
	private void setVerticleReset()
	{
		setCameraVerticleReset();
		setPlayerVerticleReset();
		
		playerControl.setSpecialReset();
	}
	//垂直镜头变量
	private void setCameraVerticleReset()
	{
		this.srcAngleVelocity = Vector3.zero;
		this.srcVelocity = Vector3.zero;
		this.cameraZoomVelocity = Vector3.zero; 
	}

	private void setPlayerVerticleReset()
	{
		this.specialRotated = Vector3.zero;
		this.specialRotateVelocity = Vector3.zero ;
		this.isAutoAdjustOver = true;
		this.step = 0;
		this.stepTime = 0f;
	}
	
#region 第二版垂直翻转，上下菜单翻转

	/// <summary>
	/// Per-frame entry for the upward flip, driven entirely by the step state machine.
	/// </summary>
	public override void setVerticalRotateBySpecialUpward()
	{
		doPlayerVerticleUp();
	}
	private void doPlayerVerticleUp()
	{
		flyControl.setFighterPosition(modelTF, 0.5f);
		thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);

		switch(this.step)
		{
				//0-95
			case 0:
				// Step 0: the camera offset is still detached and only moves with the player.
				setCameraOffsetEqualPlayer();
				
				setZoomCameraForward(-10f, 0.6f);
				setZoomCameraRight(0f, 1f);
				setZoomCameraUp(-10f, 0.6f);
				
				// x leans toward -180 and stops being driven once it passes -70. z heads toward
				// -230 until its magnitude exceeds 180. Both conditions together move to step 1.
				if(specialRotated.x > -70f)
				{
					specialRotated.x = Mathf.Lerp(specialRotated.x, -180, Time.deltaTime * 2f);
				}
				if(Mathf.Abs(specialRotated.z) < 180)
				{
					specialRotated.z = Mathf.Lerp(specialRotated.z, -230, Time.deltaTime * 2f);
				}
				thisTransform.rotation = lastPlayerRotation * Quaternion.Euler(specialRotated);
				
				// Removes any leftover model roll quickly so the flip reads cleanly.
				modelTF.localRotation = Quaternion.Slerp(modelTF.localRotation, Quaternion.identity, Time.deltaTime * 8f);
				
				stepTime += Time.deltaTime;

				//180,180
				if(specialRotated.x < -70f && Mathf.Abs(specialRotated.z) > 180)
				{
					stepTime = 0;
					step++;
				}
				break;
			case 1:
				//85-360
				playerControl.playerSpeed = Mathf.Lerp(playerControl.playerSpeed, playerControl.forwardForce, Time.deltaTime * 2f);
				
				if(Mathf.Abs(specialRotated.z) < 180)
				{
					specialRotated.z = Mathf.Lerp(specialRotated.z, -230f, Time.deltaTime * 1f);
				}
				// The Lerp rate grows with stepTime (clamped between 0.2 and 2), so the pitch
				// speeds up as the step goes on.
				float mtime = Mathf.Clamp(stepTime, 0.2f, 2f);

				if(specialRotated.x < 180 )
				{
					// Aims at 181 so the value actually passes 180; the clamp below then pins it
					// to exactly 180, which the exit test needs.
					specialRotated.x = Mathf.Lerp(specialRotated.x, 181, Time.deltaTime * mtime * 4f);
				}
				
				if(specialRotated.x > 180)
				{
					specialRotated.x = 180;
				}
				// z aims at -230 in the same way and is pinned to -180.
				if(specialRotated.z < -180)
				{
					specialRotated.z = -180;
				}
				thisTransform.rotation = lastPlayerRotation * Quaternion.Euler(specialRotated);
			
				stepTime += Time.deltaTime;
				
				// Holds the pivot at balanceRotate and attaches the camera offset to it once,
				// first catching it up with the player's movement.
				playerTempTF.rotation = Quaternion.Euler(balanceRotate);
				
				if(cameraOffsetTF.parent == null)
				{
					setCameraOffsetEqualPlayer();
					
					cameraOffsetTF.parent = playerTempTF;
				}
				// Example: stepTime 0 gives 0.7 s, stepTime 0.5 gives 0.5 s, and from 0.75 on it
				// gives 0.25 s, so the camera rotation settles faster as the step goes on.
				float time0 = 1 - stepTime;
				time0 = Mathf.Clamp(time0, 0.25f, 0.7f);
				setVerticleCameraOffsetRotationOne(time0);
				setVerticleCameraOffsetPositionOne();
				
				
				setZoomCameraForward(-5f, 0.6f);
				setZoomCameraRight(0, 0.2f);
				setZoomCameraUp(0f, 0.2f);
				
				// Exact equality holds because of the clamps above; the stepTime condition makes
				// sure the step lasts more than a second.
				if(Mathf.Abs(specialRotated.z) == 180 
				   && specialRotated.x == 180 
				   && this.stepTime > 1)
				{
					stepTime = 0;
					step++;
						
					this.isAutoAdjustOver = false;
					isVerticleSpecialRotateAngleOver = true;
				}
				break;
				//摄像机回头，回归原位
			case 2:
				// Step 2 runs for one frame: it hands the camera back to the player and resets
				// flyControl's follow, offset and gravity state.
				if(cameraOffsetTF.parent != thisTransform)
				{
					cameraOffsetTF.parent = thisTransform;
				}
				
				playerTempTF.localEulerAngles = Vector3.zero;
				
				flyControl.setCameraFollowParaReset(new Vector3(cameraOffsetTF.localEulerAngles.x, 0f, 0f));
				
				flyControl.setCameraOffsetParaReset();
				
				flyControl.setGravityMoveParaReset();
				
				stepTime = 0f;

				step++;

				break;
			// Step 3: normal flight control for 0.6 s, then the full reset.
			case 3:
				
				stepTime += Time.deltaTime;
				
				Vector3 srcAcc = playerControl.currentAcceleration;
				flyControl.setGravityMove(srcAcc, true);
				flyControl.setFighterLocal(modelTF, srcAcc, 160f);
				flyControl.setCameraFowwardPosition(0.3f);
				flyControl.DoGeneralFollow();
				if (stepTime > 0.6f)
				{
					setVerticleReset();
				}
				
				break;
		}
	}
	/// <summary>
	/// Damps only the z roll toward 0 and leaves x and y as they are.
	/// </summary>
	private void autoAdjustModel(Transform modelTF, float needTime)
	{
		Vector3 eulerModel = modelTF.localEulerAngles;
		eulerModel.z = Mathf.SmoothDampAngle(eulerModel.z, 0, ref autoAdjustVelocity.z, needTime);
		modelTF.localRotation = Quaternion.Euler(eulerModel);
	}
	
	/// <summary>
	/// Chooses a target rate from how far the player is from balanceRotate: under 30 or 60–120
	/// degrees gives 120, 30–60 gives 100, and 120 or more gives 150. The result is eased over 0.2
	/// s.
	/// </summary>
	private void updateAutoAdjustTime()
	{
		float angle = Quaternion.Angle(thisTransform.rotation, Quaternion.Euler(balanceRotate));
		float destTime = 80;
		
		if(angle < 30)
		{
			destTime = 120;
		}
		else if(angle < 60)
		{
			destTime = 100;
		}
		else if(angle < 120)
		{
			destTime = 120;
		}
		else
		{
			destTime = 150;
		}
		autoAdjustTime = Mathf.SmoothDamp(autoAdjustTime, destTime, ref autoAdjustTimeVelocity, 0.2f);
		
	}
	
	
	/// <summary>
	/// needTime is in degrees per second; for example 120 at 60 fps turns 2 degrees per frame
	/// toward balanceRotate.
	/// </summary>
	private void autoAdjustPlayer2(float needTime)
	{
		Quaternion startQuaternion = thisTransform.rotation;
		
		Quaternion endquaternion = Quaternion.Euler(balanceRotate);
		thisTransform.rotation = Quaternion.RotateTowards(startQuaternion, endquaternion, Time.deltaTime * needTime);
	}


#region 摄像机
	private void doCameraVerticleUp()
	{
		setVerticalRotateUpward();
		setVerticalPositionUpward();
	}
	
	/// <summary>
	/// Does nothing until the flip angle is over, then eases the camera offset under the pivot.
	/// </summary>
	private void setVerticalRotateUpward()
	{
		if(isVerticleSpecialRotateAngleOver == false)
		{
			return;
		}
		playerTempTF.rotation = Quaternion.Euler(balanceRotate);
		if(cameraOffsetTF.parent == null)
		{
			cameraOffsetTF.parent = playerTempTF;
		}
		
		
		setVerticleCameraOffsetRotationOne(0.4f);
		
		
		// Once the offset's local yaw is near 0, the camera goes back to the player and flyControl
		// and local state are reset.
		if(Mathf.DeltaAngle(cameraOffsetTF.localEulerAngles.y, 0f) < 5f
		   && cameraOffsetTF.parent != thisTransform)
		{
			
			cameraOffsetTF.parent = thisTransform;
			
			playerTempTF.localEulerAngles = Vector3.zero;
			
			flyControl.setCameraFollowParaReset(new Vector3(cameraOffsetTF.localEulerAngles.x, 0f, 0f));
			
			flyControl.setCameraOffsetParaReset();
			
			flyControl.setGravityMoveParaReset();
			
			setVerticleReset();
		}
	}
	
	
	/// <summary>
	/// Eases all three local angles of the camera offset to zero along the shortest arc; time is
	/// the SmoothDamp duration.
	/// </summary>
	private void setVerticleCameraOffsetRotationOne(float time)
	{
		float needTime = time;
		Vector3 eulerAngles = cameraOffsetTF.localEulerAngles;
		Vector3 destEuler = Vector3.zero;
		eulerAngles.x = Mathf.SmoothDampAngle(eulerAngles.x, destEuler.x, ref srcAngleVelocity.x, needTime);
		eulerAngles.y = Mathf.SmoothDampAngle(eulerAngles.y, destEuler.y, ref srcAngleVelocity.y, needTime);
		eulerAngles.z = Mathf.SmoothDampAngle(eulerAngles.z, destEuler.z, ref srcAngleVelocity.z, needTime);
		cameraOffsetTF.localEulerAngles = eulerAngles;
	}
	
	/// <summary>
	/// Before the angle is over, it only pulls the zoom back and up. After it, it also eases the
	/// offset to its default local position. In both cases lastPlayerPosition is refreshed.
	/// </summary>
	private void setVerticalPositionUpward()
	{
		if(isVerticleSpecialRotateAngleOver == false)
		{
			setCameraOffsetEqualPlayer();
			
			setZoomCameraForward(-25f, 0.6f);
			setZoomCameraRight(0f, 1f);
			setZoomCameraUp(-25f * 1f, 0.6f);
		}
		else 
		{
			setCameraOffsetEqualPlayer();
			setVerticleCameraOffsetPositionOne();
			
			setZoomCameraForward(-25f, 0.6f);
			setZoomCameraRight(0, 0.2f);
			setZoomCameraUp(0, 1f);
		}
		lastPlayerPosition = thisTransform.position;
	}
	
	/// <summary>
	/// Adds the player's movement since the last call to the detached offset; updating
	/// lastPlayerPosition makes sure each movement is counted only once.
	/// </summary>
	private void setCameraOffsetEqualPlayer()
	{
		playerMoveVector = thisTransform.position - lastPlayerPosition;
		cameraOffsetTF.position += playerMoveVector;
		lastPlayerPosition = thisTransform.position;
	}
	/// <summary>
	/// Eases the offset's local position to FlyControl.orgCameraOffsetPos, taking about 0.3 s and
	/// using the shared srcVelocity.
	/// </summary>
	private void setVerticleCameraOffsetPositionOne()
	{
		//磁盘固定垂直方向与移动方向		
		float needTime = 0.3f;
		Vector3 cameraPos = cameraOffsetTF.localPosition;
		
		cameraPos.x = Mathf.SmoothDamp(cameraPos.x, FlyControl.orgCameraOffsetPos.x, ref srcVelocity.x, needTime);
		cameraPos.y = Mathf.SmoothDamp(cameraPos.y, FlyControl.orgCameraOffsetPos.y, ref srcVelocity.y, needTime); 
		cameraPos.z = Mathf.SmoothDamp(cameraPos.z, FlyControl.orgCameraOffsetPos.z, ref srcVelocity.z, needTime);
		cameraOffsetTF.localPosition = cameraPos;
	}
#endregion

#endregion

#region 垂直特技，下翻菜单

	/// <summary>
	/// Per-frame entry for the downward pull: player first, then camera.
	/// </summary>
	public override void setVerticalRotateBySpecialDownward()
	{
		doPlayerVerticleDown();
		doCameraVerticlDown();
	}
	
	
	private void doPlayerVerticleDown()
	{
		
		// Slower acceleration response while pitching; it goes back to 0.64 after the hold window.
		flyControl.accelerationNeedTime.z = 1.5f;
		//控制下翻的时候飞行器运动模式，防止转完摄像机上飘
		Vector3 currentAcc = playerControl.currentAcceleration;
		flyControl.setFighterLocal(modelTF, currentAcc, 160);
		
		float endValue = 70;
		if(specialRotated.x <= endValue)  
		{			
			//在陀螺仪准备转变前0.5s，飞行器垂直方向运动减慢以防止相机疯狂上抖
			flyControl.setGravityMove(new Vector3(0, currentAcc.y / 3f, 0), false);
			
			// Eases toward 90 but never rotates past 70. Example: at 65 with datX 72, angleDeta =
			// 5, so the player pitches 5 degrees. The stored angle is 72, which is above 70, so
			// the flag and time stamp are set on that frame.
			float datX = Mathf.SmoothDamp(specialRotated.x, 90, ref specialRotateVelocity.x, 0.5f);
			float angleDeta = 0;
			if(datX >= endValue)  
			{
				angleDeta = endValue -  specialRotated.x;
			}
			else
			{
				angleDeta = datX - specialRotated.x;
			}
			specialRotated.x = datX;
			
			thisTransform.Rotate(-angleDeta, 0, 0);
			if(this.specialRotated.x > endValue)  
			{
				verticalSpeedStartTime = Time.time;
				isVerticleSpecialRotateAngleOver = true;
			}
		}
		//角度转完，停止飞行器转动
		else if(isVerticalSpeedStaticTime())
		{
			// For 0.25 s after the pitch ends, vertical movement stays cut to a third.
			flyControl.setGravityMove(new Vector3(0, currentAcc.y / 3f, 0), false);
		}
		else
		{
			flyControl.accelerationNeedTime.z = 0.64f;
			flyControl.setGravityMove(currentAcc, true);
		}
		thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// True while the current time is within verticalSpeedStaticTime of verticalSpeedStartTime.
	/// </summary>
	public bool isVerticalSpeedStaticTime()
	{
		if(verticalSpeedStartTime + this.verticalSpeedStaticTime > Time.time)
			return true;
		return false;
	}
	
	
#region 摄像机
	private void doCameraVerticlDown()
	{
		setVerticalPullRotationUpward();
		setVerticalPullPositionUpward();
	}
	
	/// <summary>
	/// While pitching and during the hold window, the offset turns by flyControl.worldDirectionY in
	/// world space. After that it eases back until both the zoom and the rotation reset are done.
	/// </summary>
	private void setVerticalPullRotationUpward()
	{
		if(isVerticleSpecialRotateAngleOver == false)
		{
			cameraOffsetTF.Rotate(flyControl.worldDirectionY, Space.World);
		}
		else if(isVerticalSpeedStaticTime())
		{
			cameraOffsetTF.Rotate(flyControl.worldDirectionY, Space.World);
		}
		else 
		{
			if(this.IsZoomCameraReset() == false ||  isSetVerticalPullCameraRotateResetOver == false)
			{
				setPullCameraOffsetRotateReset();
			}
		}
	}
	
	
	/// <summary>
	/// Eases only the model pitch to 0, taking 0.2 s instead of 0.5 s when within 5 degrees, and
	/// forces the local y to 0. Within 0.5 degrees it marks the reset done.
	/// </summary>
	private void setPullModelRotateReset()
	{
		float needTime = 0.5f;
		Vector3 eulerModel = modelTF.localEulerAngles;
		Vector3 destEuler = Vector3.zero;
		if(Mathf.Abs(Mathf.DeltaAngle(eulerModel.x, destEuler.x)) < 5f)
		{
			needTime = 0.2f;
		}
		eulerModel.x = Mathf.SmoothDampAngle(eulerModel.x, destEuler.x, ref srcAngleVelocity.x, needTime);
		modelTF.localEulerAngles = new Vector3(eulerModel.x, 0, eulerModel.z);
		
		if(Mathf.Abs(Mathf.DeltaAngle(eulerModel.x, destEuler.x)) < 0.5f)
		{
			isSetVerticalPullCameraRotateResetOver = true;
			srcAngleVelocity = Vector3.zero;
		}
	}
	

	/// <summary>
	/// Eases the camera offset's local angles to zero and sets the done flag once all three are
	/// within 0.5 degrees.
	/// </summary>
	private void setPullCameraOffsetRotateReset()
	{
		float needTime = 0.4f;
		Vector3 eulerCamera = cameraOffsetTF.localEulerAngles;
		Vector3 destEuler = Vector3.zero;
		
		destEuler.x = getDestCameraOffsetDestEulerX();
		
		eulerCamera.x = Mathf.SmoothDampAngle(eulerCamera.x, destEuler.x, ref srcAngleVelocity.x, needTime);
		eulerCamera.y = Mathf.SmoothDampAngle(eulerCamera.y, destEuler.y, ref srcAngleVelocity.y, needTime);
		eulerCamera.z = Mathf.SmoothDampAngle(eulerCamera.z, destEuler.z, ref srcAngleVelocity.z, needTime);
		cameraOffsetTF.localEulerAngles = eulerCamera;
		
		
		if(Mathf.Abs(Mathf.DeltaAngle(eulerCamera.x, destEuler.x)) < 0.5f 
		   && Mathf.Abs(Mathf.DeltaAngle(eulerCamera.y, destEuler.y)) < 0.5f 
		   && Mathf.Abs(Mathf.DeltaAngle(eulerCamera.z, destEuler.z)) < 0.5f)
		{
			isSetVerticalPullCameraRotateResetOver = true;
			
			srcAngleVelocity = Vector3.zero;
		}
	}
	
	private float getDestCameraOffsetDestEulerX()
	{
		return 0;
	}
	
	
	/// <summary>
	/// Sets zoomCameraTime.y and calls setCameraOffset on every frame of the pull, before the phase
	/// checks.
	/// </summary>
	private void setVerticalPullPositionUpward()
	{
		flyControl.zoomCameraTime.y = 1f;
		flyControl.setCameraOffset();
		
		if(isVerticleSpecialRotateAngleOver == false)
		{
			setZoomCameraUp(0f, 1);
			
			setVerticlePullCameraRelativePosition();
			
			lastPlayerPosition = thisTransform.position;
		}
		else if(isVerticalSpeedStaticTime())
		{
			setVerticlePullCameraRelativePosition();
			
			lastPlayerPosition = thisTransform.position;
		}
		else 
		{
			if(this.IsZoomCameraReset() == false || isSetVerticalPullCameraRotateResetOver == false)
			{
				// Keeps easing the offset back and the forward zoom to zero until both resets are
				// done; then the stunt ends.
				setCameraOffsetReset(0.4f);
				
				setZoomCameraForward(0f, 0.5f);
				
				
			}
			else
			{
				
				
				flyControl.zoomCameraTime.y = 0.26f;
				setVerticlePullReset();
			}
			
		}
		
	}
	
	/// <summary>
	/// Follows the player but moves the offset back 10 units per second along the player's forward,
	/// so the camera trails during the pull.
	/// </summary>
	private void setVerticlePullCameraRelativePosition()
	{
		
		Vector3 moveVector = thisTransform.position - lastPlayerPosition;
		
		cameraOffsetTF.position += moveVector - thisTransform.forward.normalized * Time.deltaTime * 10f;
	}
	
	/// <summary>
	/// The first call only reparents the offset to the player, clears the velocities and returns.
	/// Later calls ease the local position toward FlyControl.orgCameraOffsetPos, taking 0.1 s once
	/// x and z are within 1 unit.
	/// </summary>
	private void setCameraOffsetReset(float needTime)
	{
		if(cameraOffsetTF.parent == null)
		{
			cameraOffsetTF.parent = thisTransform;
			setVerticlePullCameraRelativePosition();
			this.srcAngleVelocity = Vector3.zero;
			this.cameraOffsetResetVelocity = Vector3.zero;
			return;
		}
		
		Vector3 eulerCamera = cameraOffsetTF.localPosition;
		
		if(Mathf.Abs(eulerCamera.x) < 1f && Mathf.Abs(eulerCamera.z) < 1f)
		{
			needTime = 0.1f;
		}
		eulerCamera.x = Mathf.SmoothDampAngle(eulerCamera.x, FlyControl.orgCameraOffsetPos.x, ref cameraOffsetResetVelocity.x, needTime);
		eulerCamera.y = Mathf.SmoothDampAngle(eulerCamera.y, FlyControl.orgCameraOffsetPos.y, ref cameraOffsetResetVelocity.y, needTime);
		eulerCamera.z = Mathf.SmoothDampAngle(eulerCamera.z, FlyControl.orgCameraOffsetPos.z, ref cameraOffsetResetVelocity.z, needTime);
		cameraOffsetTF.localPosition = eulerCamera;		
	}
	
	/// <summary>
	/// True when the forward zoom is within 0.1 of zero.
	/// </summary>
	private bool IsZoomCameraReset()
	{
		if(Mathf.Abs(zoomCameraCombine.zoomForward) < 0.1f)
		{
			return true;
		}
		return false;
	}
	
	private void setVerticlePullReset()
	{
		setCameraVerticleDownReset();
		setPlayerVerticleDownReset();
		
		playerControl.setSpecialReset();
	}
	
	private void setCameraVerticleDownReset()
	{
		// Clears the flag so the next pull runs its rotation reset again.
		isSetVerticalPullCameraRotateResetOver = false;
	}
	
	private void setPlayerVerticleDownReset()
	{
		this.specialRotated = Vector3.zero;
		this.specialRotateVelocity = Vector3.zero;
	}
	
#endregion
	
#endregion

#region 坐标系

	/// <summary>
	/// Each zoom axis keeps its own component of cameraZoomVelocity: y for up, x for right and z
	/// for forward.
	/// </summary>
	private void setZoomCameraUp(float zoomDest, float needTime)
	{
		zoomCameraCombine.currentZoomUp = Mathf.SmoothDamp(zoomCameraCombine.currentZoomUp, zoomDest, ref cameraZoomVelocity.y, needTime);
	}
	
	public void setZoomCameraRight(float targetZoomRight, float needTime)
	{
		// The right zoom target is kept inside the limits set on zoomCameraCombine.
		targetZoomRight = Mathf.Clamp(targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
		
		zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp(zoomCameraCombine.currentZoomRight, targetZoomRight, ref cameraZoomVelocity.x, needTime);
	}
	
	public void setZoomCameraForward(float targetZoomForward, float needTime)
	{
		zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp(zoomCameraCombine.currentZoomForward, targetZoomForward, ref cameraZoomVelocity.z, needTime);
	}

#endregion
	
}
