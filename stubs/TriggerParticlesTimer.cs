// Stand-in for the confetti effect on the party poppers: a plain behaviour that GameManager turns
// on and off. The particles are the renderer's part.
using UnityEngine;

public class TriggerParticlesTimer : MonoBehaviour { }
