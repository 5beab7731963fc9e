/*
 * Drives a networked runner. Each owned instance is pushed forward every physics step, with its
 * own gravity and a cap on horizontal speed. It jumps and turns the camera from two on-screen
 * buttons, and asks every client to remove each new cube it lands on. Update reads input and
 * ground contact, FixedUpdate applies movement, and both skip instances owned by other clients;
 * Update also skips while GameManager.Instance.jugar is false, and FixedUpdate then holds the body
 * still. Ground detection starts seven seconds after Awake. Falling, reaching a Fin trigger, or
 * starting with the NJ flag set in a room of more than three players ends the run through
 * Destruir.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Random = UnityEngine.Random;

namespace Juego1
{
    [RequireComponent(typeof(Rigidbody))]
    public class Jugador : Photon.PunBehaviour
    {
        /// <summary>
        /// Applied each physics step as an acceleration along world up, so a negative value pulls
        /// the runner down.
        /// </summary>
        public float gravity = -9.8f;
        /// <summary>
        /// Velocity added each physics step along the body's forward axis, so the runner keeps
        /// moving while playing.
        /// </summary>
        public float walkAcceleration = 5f;
        public float maxWalkSpeed = 20f;
        public float jumpAcceleration = 10f;
        public Animator anim;

        //Camara
        public float minX = -60;
        public float maxX = 60;
        public float minY = -360;
        public float maxY = 360;

        public float sensibilidadX = 15f;
        public float sensibilidadY = 10f;

        private Rigidbody rig;
        /// <summary>
        /// Set only by RaycastColision, so it stays false until the seven-second delay ends, which
        /// blocks jumping and keeps the jump animation on.
        /// </summary>
        private bool enSuelo;
        private Transform mainCamera;

        private float rotacionX;
        private float rotacionY;

        private Boton botonSaltar;
        private Boton botonRotar;

        /// <summary>
        /// Yaw captured in Start and added to rotacionY, so zero rotation input keeps the spawn
        /// facing.
        /// </summary>
        private float rotInicialCamara;
        /// <summary>
        /// Last cube hit; a cube is sent for removal only when its name differs from this one.
        /// </summary>
        private RaycastHit cuboAnterior;

        private bool Comenzandoadestruir;

        private void Awake()
        {
            rig = GetComponent<Rigidbody>();
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;

            botonSaltar = GameObject.Find("Saltar").GetComponent<Boton>();
            botonRotar = GameObject.Find("Rotar").GetComponent<Boton>();
            StartCoroutine(Dess());
        }

        /// <summary>
        /// Enables cube detection seven seconds after Awake.
        /// </summary>
        IEnumerator Dess()
        {
            yield return new WaitForSeconds(7f);
            Comenzandoadestruir = true;
        }

        private void Start()
        {
            // Runs before the ownership check, so every spawned Jugador reads the local player's
            // NJ flag; setting it to false here makes later instances skip the room-size check.
            if ((bool)PhotonNetwork.player.CustomProperties["NJ"])
            {
                PhotonNetwork.player.CustomProperties.Remove("NJ");
                PhotonNetwork.player.CustomProperties.Add("NJ", false);

                if (PhotonNetwork.room.PlayerCount > 3)
                {
                    Destruir();
                }
            }
            if (!photonView.isMine)
            {
                return;
            }

            rotInicialCamara = rig.rotation.eulerAngles.y;

            
            
        }

        private void Update()
        {
            if (!photonView.isMine || !GameManager.Instance.jugar)
            {
                return;
            }

            // Salto runs before RaycastColision, so a jump uses the ground state from the previous
            // frame.
            Salto();
            RaycastColision();
            Camara();
            Animacion();
        }

        /// <summary>
        /// Jugador tocando fin
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Fin") && photonView.isMine)
            {
                //el jugador llego al fin
                Destruir();
            }
        }

        private void FixedUpdate()
        {
            if (!photonView.isMine)
            {
                return;
            }
            if (!GameManager.Instance.jugar)
            {
                // Zeroing velocity holds the body in place while the game is not being played.
                rig.velocity = Vector3.zero;
                return;
            }
            Movimiento();
        }

        private void Movimiento()
        {
            //Destruir si cae
            if (rig.position.y < -20)
            {
                Destruir();
            }

            //Implemente velocidad maxima
            Vector2 velocidadPlano = new Vector2(rig.velocity.x, rig.velocity.z);
            // Example: horizontal velocity (15, 20) has magnitude 25, which is over 20, so it
            // becomes (0.6, 0.8) × 20 = (12, 16); vertical speed is untouched.
            if (velocidadPlano.magnitude > maxWalkSpeed)
            {
                velocidadPlano.Normalize();
                velocidadPlano *= maxWalkSpeed;
            }
            rig.velocity = new Vector3(velocidadPlano.x, rig.velocity.y, velocidadPlano.y);

            // The push comes after the cap, so horizontal speed can exceed maxWalkSpeed by up to
            // walkAcceleration until the next step clamps it.
            rig.AddRelativeForce(Vector3.forward * walkAcceleration, ForceMode.VelocityChange);
            rig.AddForce(Vector3.up * gravity, ForceMode.Acceleration);

        }

        /// <summary>
        /// Correr follows ground contact and Saltar its opposite, so exactly one of them is true.
        /// </summary>
        private void Animacion()
        {
            if (enSuelo)
            {
                anim.SetBool("Correr", true);
            }
            else
            {
                anim.SetBool("Correr", false);
            }


            if (!enSuelo)
            {
                anim.SetBool("Saltar", true);
            }
            else
            {
                anim.SetBool("Saltar", false);

            }
        }

        private void RaycastColision()
        {
            Debug.DrawRay(rig.position, Vector3.down * 1.1f, Color.green);

            if (!Comenzandoadestruir)
            {
                return;
            }
            RaycastHit hit;

            // A 1.1-unit ray straight down counts as ground only when it hits the Cube layer.
            if (Physics.Raycast(rig.position, Vector3.down, out hit, 1.1f, LayerMask.GetMask("Cube")))
            {
                enSuelo = true;

                if (cuboAnterior.collider == null || !hit.collider.name.Equals(cuboAnterior.collider.name))
                {
                    // Recorded even before the map exists, so the cube under the spawn point is
                    // not removed later while the runner is still on it.
                    cuboAnterior = hit;

                    if (!GameManager.Instance.mapaCreado)
                    {
                        return;
                    }

                    // Sent by name to every client, this one included; each client looks the cube
                    // up itself.
                    photonView.RPC("EliminarCubo", PhotonTargets.All, cuboAnterior.transform.name);
                }

            }
            else
            {
                enSuelo = false;
            }
        }

        private void Salto()
        {
            if (botonSaltar.presionado && enSuelo)
            {
                // Clearing vertical speed first gives every jump the same height, whether the
                // runner was rising or falling.
                rig.velocity = new Vector3(rig.velocity.x, 0, rig.velocity.z);
                rig.AddForce(Vector3.up * jumpAcceleration, ForceMode.Impulse);
            }
        }

        private void Camara()
        {
            //inputs de la rotacion
            if (botonRotar.presionado)
            {
                rotacionX += Input.GetAxis("Mouse Y") * sensibilidadX;
                rotacionY += Input.GetAxis("Mouse X") * sensibilidadY;

                //Controla touch
                if (Input.touchCount > 0 && !botonSaltar.presionado)
                {
                    // nTouch is used as a 1-based touch index, capped at the current touch count.
                    rotacionX += Input.touches[Mathf.Min(botonRotar.nTouch, Input.touchCount)-1].deltaPosition.y * sensibilidadX;
                    rotacionY += Input.touches[Mathf.Min(botonRotar.nTouch, Input.touchCount)-1].deltaPosition.x * sensibilidadY;
                }

                // Only pitch is clamped, to minX..maxX; yaw accumulates freely.
                rotacionX = Mathf.Clamp(rotacionX, minX, maxX);
            }

            //rotacion de la camara
            rig.rotation = Quaternion.Euler(0, rotacionY + rotInicialCamara, 0);
            // Body yaw is set at once while the camera eases toward it at 5 × deltaTime per frame;
            // pitch is negated so upward input tilts the view up.
            mainCamera.rotation = Quaternion.Slerp(mainCamera.rotation, Quaternion.Euler(-rotacionX, rotacionY + rotInicialCamara, 0), 5f * Time.deltaTime);

            // Keeps the camera half a unit above the body.
            mainCamera.position = rig.position + Vector3.up * .5f;
        }

        void Destruir()
        {
            // Moves the camera to a fixed overview before the player object is removed.
            mainCamera.transform.position = new Vector3(0, 30, -60);
            mainCamera.transform.rotation = Quaternion.Euler(25, 0, 0);

            GameManager.Instance.jugar = false;
            GameManager.Instance.enEspera = true;
            // Removes the player across the network; with jugar false, Update stops all input
            // handling.
            PhotonNetwork.Destroy(gameObject);
        }

        [PunRPC]
        void EliminarCubo(string name)
        {
            // Deletes only objects found by name on the Cube layer, after one second, so a missing
            // name or one that belongs to something else is ignored.
            GameObject toRemove = GameObject.Find(name);

            if (toRemove && toRemove.layer == LayerMask.NameToLayer("Cube"))
            {
                Destroy(toRemove, 1f);
            }
        }

    }
}
