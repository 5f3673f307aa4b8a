using Assets.Scripts;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(ThirdPersonCharacter))]
public class ThirdPersonCustomUserControl : MonoBehaviour
{
    public bool ControllerInputEnabled = true;
    public InputCollection InputCollection;
    private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
    private Transform m_Cam;                  // A reference to the main camera in the scenes transform
    private Vector3 m_CamForward;
    private Vector3 m_Move;
    private bool m_Jump;
    private Animator m_Animator;
    public WeaponType EquippedWeapon = WeaponType.Club;
    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    private void Start()
    {
        // get the transform of the main camera
        if (Camera.main != null)
        {
            m_Cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.", gameObject);
            // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
        }
        // get the third person character ( this should never be null due to require component )
        m_Character = GetComponent<ThirdPersonCharacter>();
        // A WeaponController must sit on the character or below it; this overrides its default
        // weapon.
        var weaponController = m_Character.GetComponentInChildren<WeaponController>();
        weaponController.Equipped = EquippedWeapon;
    }

    private void Update()
    {
        if (!ControllerInputEnabled)
            return;

        // read inputs
        if (!m_Jump)
        {
            m_Jump = CrossPlatformInputManager.GetButtonDown(InputCollection.Jump.ToString());
        }

        if (CrossPlatformInputManager.GetButtonDown(InputCollection.Attack.ToString()))
        {
            // The attack trigger is read here, not in FixedUpdate, so single-frame button presses
            // are not missed.
            m_Animator.SetTrigger(PlayerControllerAnimations.Attack);
        }
    }

    private void FixedUpdate()
    {
        if (!ControllerInputEnabled)
            return;

        // read inputs
        float h = CrossPlatformInputManager.GetAxis(InputCollection.Horizontal.ToString());
        float v = CrossPlatformInputManager.GetAxis(InputCollection.Vertical.ToString());
        // Crouch and walk are held states, so they are read as held on every physics step.
        bool crouch = CrossPlatformInputManager.GetButton(InputCollection.Crouch.ToString());
        bool slowmove = CrossPlatformInputManager.GetButton(InputCollection.Walk.ToString());

        // calculate move direction to pass to character
        if (m_Cam != null)
        {
            // calculate camera relative direction to move:
            m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
            m_Move = v * m_CamForward + h * m_Cam.right;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            m_Move = v * Vector3.forward + h * Vector3.right;
        }
        // Walking halves the move vector, e.g. full stick 1.0 becomes 0.5.
        if (slowmove)
            m_Move *= 0.5f;

        // pass all parameters to the character control script
        m_Character.Move(m_Move, crouch, m_Jump);
        // Clears the jump after it is passed on so one press jumps once.
        m_Jump = false;
    }
}
