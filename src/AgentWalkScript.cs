/*
 * Drives a NavMeshAgent enemy that patrols around its start point and chases and strikes objects
 * tagged with any TargetTag entry. It walks back home once it strays beyond DistanceMaxSpawn. Only
 * the Photon master client runs the decision logic in LateUpdate. aiTime, aiState and tTime are
 * streamed through OnPhotonSerializeView, and Update copies them on instances the local player
 * does not own. Animation is driven by the animator integer stat. A swing starts a coroutine that
 * calls DoDamage after TimeAttack seconds, and hits are recorded so each object is damaged once
 * per swing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AgentWalkScript : Photon.MonoBehaviour
{

    public string[] TargetTag;

    public GameObject ObjectTarget;

    [HideInInspector]
    public bool attack = false;

    [HideInInspector]
    public bool kickdown = false;

    [HideInInspector]
    public bool backSpawn = false;

    Animator anim;

    public float DistanceAttack = 2f, DistanceMoveTo = 5f;

    public float TimeAttack = 1.25f;

    [HideInInspector]
    public float DistanceMaxSpawn = 10f;

    public float Walkspeed = 1f, Runspeed = 2f;

    [HideInInspector]
    public int Force = 500;

    public float PatrolRange = 10f;

    UnityEngine.AI.NavMeshAgent agent;

    Vector3 pointSpawn;

    Vector3 positionTargetTemp, PositionTarget;

    float distancetarget, distanceNotarget, dist;

    private float TurnSpeed = 20.0f;

    Vector3 positionTemp;

    float targetChangeTolerance = 5f;

    // Avoid to do damage several times per one attack
    private HashSet<GameObject> listObjHitted = new HashSet<GameObject>();

    /// <summary>
    /// This is the minimum dot product between forward and the direction to a collider for DoDamage
    /// to hit it; 0.5 is cos 60°, so the cone reaches 60° to each side.
    /// </summary>
    private float MeleeDirection = 0.5f;

    bool hited;

    Vector3 Offset;

    /// <summary>
    /// aiState codes as used below: 0 idle and about to pick a patrol point, 1 patrolling, 2 and 3
    /// standing, 4 moving to a target or home, 5 attacking. aiTime counts LateUpdate frames until
    /// the next random state.
    /// </summary>
    int aiTime, aiState;
    int RealaiTime, RealaiState;
    /// <summary>
    /// tTime is the countdown in seconds between repeated swings and is reset to 1.25 whenever the
    /// cycle restarts. The Real fields hold the values last received from the network.
    /// </summary>
    float tTime = 1.25f, RealtTime;

    /// <summary>
    /// Both sides handle the same three values in the same order; changing one side alone would
    /// shift every read. Received values land in the Real fields, which Update applies.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.Serialize(ref aiTime);
            stream.Serialize(ref aiState);
            stream.Serialize(ref tTime);
            
        }
        else if (stream.isReading)
        {
            RealaiTime = (int)stream.ReceiveNext();
            RealaiState = (int)stream.ReceiveNext();
            RealtTime = (float)stream.ReceiveNext();
           
        }
    }

    public void StartDamage()
    {
        
        // This is called at the start of each swing so that objects hit in the previous swing can
        // be hit again.
        listObjHitted.Clear();
    }

    private void AddObjHitted(GameObject obj)
    {
        listObjHitted.Add(obj);
    }

    // Use this for initialization
    public void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        // pointSpawn anchors the leash and the return trip, and positionTemp anchors patrol
        // points. Both stay fixed at the position the enemy started from.
        pointSpawn = transform.position;

        positionTemp = transform.position;

        aiState = 0;
    }

    // Update is called once per frame
    public void LateUpdate()
    {
        

        // Non-master clients skip all decisions here and receive state through serialization
        // instead.
        if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
        {

            if (ObjectTarget!=null)
            {

                distancetarget = Vector3.Distance(ObjectTarget.transform.position,
                                                                        gameObject.transform.position);

                dist = Vector3.Distance(pointSpawn,
                                                                      transform.position);


                


                // Leash steps in order. The first frame beyond DistanceMaxSpawn only sets
                // backSpawn. Later frames beyond it run home at speed 5, and between 5 units and
                // the limit the enemy keeps heading home. Within 5 units it stops, clears
                // backSpawn and drops the target, so the no-target branch takes over. With the
                // limit at 10, straying to 10.1 turns the enemy back, and it halts 5 units from
                // spawn.
                if (dist> DistanceMaxSpawn && !backSpawn)
                {
                    backSpawn = true;
                    retour(backSpawn, aiState);
                }
                else if (backSpawn&&dist > DistanceMaxSpawn)
                {
                    agent.Stop();
                    GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 5;
                    agent.Resume();
                    agent.SetDestination(pointSpawn);
                    attack = false;
                    finiAttacking(attack, aiState);


                }
                else if (dist <= DistanceMaxSpawn&&dist >5&&backSpawn)
                {
                    agent.SetDestination(pointSpawn);
                    attack = false;
                    finiAttacking(attack, aiState);
                }

                else if (dist <= 5f&&backSpawn)
                {
                    aiState = 0;
                    backSpawn = false;
                    retour(backSpawn, aiState);
                    agent.Stop();
                    ObjectTarget = null;
                }
                else
                {
                    GetComponent<UnityEngine.AI.NavMeshAgent>().speed = Runspeed;

                    if (aiTime <= 0)
                    {
                        // Integer Random.Range excludes its maximum, so the state is 0 to 2 and
                        // the timer is 10 to 399 frames. The branches below overwrite this state
                        // except when the target is out of reach during a kickdown.
                        aiState = UnityEngine.Random.Range(0, 3);
                        aiTime = UnityEngine.Random.Range(10, 400);
                    }
                    else
                    {
                        aiTime--;
                    }

                    // The strike range is half a unit inside DistanceAttack. With the default 2
                    // the enemy stops at 1.5 units, inside the damage sphere of radius 2.
                    if (distancetarget <= DistanceAttack - 0.5f)
                    {
                        agent.Stop();

                        aiState = 0;

                        Quaternion targetRot = Quaternion.LookRotation(ObjectTarget.transform.position - transform.position);
                        targetRot.x = 0;
                        targetRot.z = 0;

                        // Quaternion.Lerp clamps t to 0..1, and TurnSpeed * Time.time passes 1
                        // after 0.05 s of play, so the turn completes in a single frame.
                        float str = TurnSpeed * Time.time;

                        transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, str);

                        if (aiState == 0)
                        {

                            // While kickdown is set, no new swing starts and the attack cycle is
                            // reset.
                            if (!kickdown)
                            {
                                if (!attack)
                                {
                                    // On the first frame in range, the state becomes 5. Attack
                                    // then sets the flag and starts the delayed hit, and
                                    // finiAttacking keeps the flag set while putting stat at 5.
                                    aiState = 5;
                                    Attack();
                                    finiAttacking(attack, aiState);
                                }
                                else
                                {
                                        // While attack stays set, tTime counts down. At zero the
                                        // flag clears and the next frame starts another swing,
                                        // giving about one swing every 1.25 s.
                                        tTime -= Time.deltaTime;

                                        if (tTime <= 0)
                                        {
                                            tTime = 1.25f;
                                            attack = false;
                                        }
                                        
                                    
                                }
                            }
                            else
                            {
                                tTime = 1.25f;
                                attack = false;



                            }



                        }

                        


                    }
                    else
                    {
                        // When the target is out of strike range, the attack cycle is reset and
                        // the enemy chases with state 4 unless knocked down.
                        attack = false;

                        if (!kickdown)
                        {
                            tTime = 1.25f;
                            agent.Resume();
                            agent.SetDestination(ObjectTarget.transform.position);
                            aiState = 4;

                            finiAttacking(attack, aiState);

                            SendAnim(aiState);
                        }
                    }

                }

            }

            else
            {

                // With no target, the distance to the current patrol point is measured first, any
                // attack is cancelled, and the enemy walks at Walkspeed.
                distanceNotarget = Vector3.Distance(PositionTarget,
                                                                        gameObject.transform.position);

                attack = false;

                finiAttacking(attack, aiState);

                GetComponent<UnityEngine.AI.NavMeshAgent>().speed = Walkspeed;

                tTime = 1.25f;

                agent.Resume();

                if (backSpawn)
                {

                    // With no target the enemy still runs home at speed 5, and it only clears
                    // backSpawn within 5 units of spawn.
                    agent.Stop();
                    aiState = 4;
                    GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 5;
                    agent.Resume();
                    agent.SetDestination(pointSpawn);
                    attack = false;
                    finiAttacking(attack, aiState);

                    // Sin objetivo (p. ej. destruido), deja de volver a menos de 5 del punto de aparición y patrulla de nuevo.
                    if (Vector3.Distance(pointSpawn, transform.position) <= 5f)
                    {
                        aiState = 0;
                        retour(false, aiState);
                    }

                }
                else
                {

                    // tdist shrinks only when a target is taken, so the closest object within
                    // DistanceMoveTo or DistanceAttack wins. For example, candidates at 4 and then
                    // 3 units take 4 and then 3, while 3 and then 4 keeps 3.
                    float tdist = float.MaxValue;

                    for (int i = 0; i < TargetTag.Length; i++)
                    {


                        GameObject[] gos;

                        // The scene is searched for every tag on every frame that has no target.
                        gos = GameObject.FindGameObjectsWithTag(TargetTag[i]);




                        for (int j = 0; j < gos.Length; j++)
                        {







                            float dist = Vector3.Distance(
                            gos[j].gameObject.transform.position,
                            gameObject.transform.position);

                            if (dist <= tdist)
                            {

                                if (dist <= DistanceMoveTo || dist <= DistanceAttack)
                                {

                                    if (ObjectTarget != gos[j].gameObject)
                                    {


                                        if (!backSpawn)
                                        {

                                            tdist = dist;

                                            ObjectTarget = gos[j].gameObject;

                                        }

                                    }

                                }

                            }


                        }

                    }



                    //Do anim

                    // If AI not moving
                    if (aiState == 0)
                    {



                        // New state
                        aiState = 1;

                        // Resume agent
                        agent.Resume();

                        // New animation time
                        aiTime = UnityEngine.Random.Range(10, 200);

                        // Patrol points are offset from the start position, not the current one,
                        // so with PatrolRange 10 each point lies within ±10 on x and z of where
                        // the enemy began.
                        anim.SetInteger("stat", 1);

                        // Create a random position for target
                        PositionTarget = positionTemp
                                                                           + new Vector3(UnityEngine.Random.Range(-PatrolRange, PatrolRange), 0f,
                                                                                                    UnityEngine.Random.Range(-PatrolRange, PatrolRange));

                    }
                    else if (aiState == 2 || aiState == 3)
                    {

                        anim.SetInteger("stat", 0);

                        agent.Stop();
                    }





                    // Change state
                    if (aiTime <= 0)
                    {
                        // Every 10 to 199 frames a new state of 0, 1 or 2 is drawn. A 0 picks a
                        // fresh patrol point next frame, a 1 keeps walking, and a 2 stands still.
                        aiState = UnityEngine.Random.Range(0, 3);
                        aiTime = UnityEngine.Random.Range(10, 200);
                    }
                    else
                    {
                        aiTime--;
                    }


                    // Set new target
                    if ((PositionTarget - positionTargetTemp).magnitude > targetChangeTolerance)
                    {
                        // positionTargetTemp remembers the last patrol point sent. Only a jump of
                        // more than targetChangeTolerance (5) counts as a new point.
                        positionTargetTemp = PositionTarget;
                        agent.SetDestination(PositionTarget);
                    }

                    // End movement
                    if (aiState == 1 && distanceNotarget < 1f)
                    {
                        // Arriving within 1 unit of the patrol point while walking switches the
                        // enemy to standing.
                        aiState = 2;
                    }



                    agent.SetDestination(PositionTarget);

                    // Send to client

                    SendAnim(aiState);

                }



            }

        }

    }

    private void Update()
    {
        // On copies owned by another client, the local AI values are replaced with those last
        // received.
        if (!photonView.isMine)
        {
            aiTime = RealaiTime;
            aiState = RealaiState;
            tTime = RealtTime;
        }
    }

    public void Attack()
    {
      
        // This guard keeps a swing that is already in progress from being restarted.
        if (!attack)
        {

            attack = true;

            Attacking(attack);


            
        }
        
    }


   IEnumerator attackstarte()
    {
        // The hit lands TimeAttack seconds (default 1.25) after the swing starts, and it is
        // skipped if the enemy was knocked down in the meantime.
        yield return new WaitForSeconds(TimeAttack);

        if (!kickdown)
        {
            DoDamage();
            print(gameObject.name+"_Attacking!!!");
        }

        
    }

    public void Attacking(bool atta)
    {

        StartDamage();

        anim.SetInteger("stat", 5);

        // Stopping by name first makes a new swing replace a pending one, instead of leaving two
        // delayed hits queued.
        StopCoroutine("attackstarte");

        StartCoroutine("attackstarte");


    }

    public void retour(bool ret, int tate)
    {

        // backSpawn and the stat animator value are set together so that the leash state and the
        // animation change in the same call.
        backSpawn = ret;

        anim.SetInteger("stat", tate);
    }

    public void finiAttacking(
        bool atta,
        int stat
        )
    {
    
        // Callers in the attack branch pass the current flag, so an attack already running stays
        // set while stat changes.
        attack = atta;

        anim.SetInteger("stat", stat);

    }

    public void SendAnim(int state)
    {

        // States 0 and 5 are not handled here, so stat keeps the value last set for them.
        if (state == 1)
        {
            anim.SetInteger("stat", 1);

        }
        else if (state == 2 || state == 3)
        {

            anim.SetInteger("stat", 0);

        }
        else if (state == 4)
        {

            anim.SetInteger("stat", 4);


        }
    }

    // Apply damage
    public void DoDamage()
    {

     

        // Gather all colliders
        Collider[] cols = Physics.OverlapSphere(transform.position + Offset, DistanceAttack);

        // Iterate over all colliders
        foreach (var col in cols)
        {

            // Entity is null than continue
            if (col == null || col.gameObject==gameObject || col.gameObject.tag == gameObject.tag)
            {
                // Objects sharing this enemy's tag are never damaged, and neither is the enemy
                // itself.
                continue;
            }

            // If collide with object target than continue
            if (listObjHitted.Contains(col.gameObject))
            {
                continue;
            }

            // Direction to the object
            Vector3 direction = (col.transform.position - transform.position).normalized;

            // The dot of two unit vectors is the cosine of the angle between them. A collider 45°
            // off forward gives about 0.71 and is hit, while one at 90° gives 0 and is skipped.
            float dot = Vector3.Dot(direction, transform.forward);

            // If it's not in sight than continue
            if (dot < MeleeDirection)
            {
                continue;
            }

            // Create a direction force
            Vector3 dir = (transform.forward + transform.up) * Force;






            if (col.gameObject.tag == "Player")
            {
            }

            // Add object to list in order to avoid multiple damage
            AddObjHitted(col.gameObject);
        }


    }
}
