/*
 * Moves the camera rig after Modules.myHeroNow with SmoothDamp and runs the level-start intro.
 * SetEffectStartLevel locks control and plays "ContainCameraToIdle". Once LateUpdate sees the
 * Animator in "ContainCameraIdle", following starts with the slower smoothDown time. When the
 * camera comes within 0.5 units of its target, control unlocks, smoothFollow is restored, and the
 * play audio and first-time guide fire.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {

    public float smoothFollow = 0.3f;

    public float smoothDown = 0.5f;

    public Vector3 pointMenu = new Vector3(0, 35, -45);

    public Vector3 offset;

    /**offset when goback*/
    [HideInInspector]
    public Vector3 originPoint;

    /**smooth time depend on smoothFollow vs smoothDown*/
    float smoothTime;

    bool followHero;

    bool checkIdle = false;

    bool checkFinishEffect = false;

    Vector3 velocity = Vector3.zero;

    Animator myAni;

    float addSmooth = 0;

    void Awake()
    {
        originPoint = transform.position;
        myAni = GetComponent<Animator>();
        smoothTime = smoothFollow;
    }


    public void SetMenuCam()
    {
        transform.position = pointMenu;
        myAni.Play("ContainCameraIdle");
    }

    /// <summary>
    /// This value is added to smoothTime in LateUpdate. It is clamped so the sum is not negative at
    /// the time of the call: with smoothTime 0.3, a smooth of -1 becomes -0.3.
    /// </summary>
    public void SetMoreSmoothTime(float smooth)
    {
        if(smooth < -smoothTime)
        {
            smooth = -smoothTime;
        }
        addSmooth = smooth;
    }

    public void SetPointLoad()
    {
        followHero = false;
        checkIdle = false;
        transform.position = originPoint;
        myAni.Play("ContainCameraIdle");
    }

    void LateUpdate()
    {
        /**set smoothTime like game play normal*/
        if (checkIdle)
        {
            if (myAni.GetCurrentAnimatorStateInfo(0).IsName("ContainCameraIdle"))
            {
                smoothTime = smoothDown;
                checkIdle = false;
                followHero = true;
                checkFinishEffect = true;
            }
        }

        /**------because of death------*/
        if (Modules.myHeroNow == null || !followHero)
        {
            return;
        }


        Vector3 targePoint = new Vector3(Modules.myHeroNow.transform.position.x + offset.x, Modules.myHeroNow.transform.position.y + offset.y, Modules.myHeroNow.transform.position.z + offset.z);

        transform.position = Vector3.SmoothDamp(transform.position, targePoint, ref velocity, smoothTime + addSmooth);

        /**after smooth changed = true*/
        if (checkFinishEffect && Vector3.Distance(transform.position, targePoint) <= 0.5f)
        {
            checkFinishEffect = false;
            Modules.lockControll = false; //free
            smoothTime = smoothFollow; // back
            Modules.gameManager.PlayAudioPlay();
            if(Modules.showGuide)
            {
                Modules.gameManager.guideFirstTime.SetActive(true);
                Modules.showGuide = false;
            }
        }
    }


    public void SetEffectStartLevel()
    {
        Modules.lockControll = true; //locked when starting level
        //stopfolow
        followHero = false;
        //check idle animations
        myAni.Play("ContainCameraToIdle", 0, 0f);
        checkIdle = true;
    }

    public void LockFollower()
    {
        followHero = false;
    }

    public void UnlockFollower()
    {
        followHero = true;
    }
}
