/*
 * Plays the luggage sound when a piece tagged Luggage or PackedLuggage hits another luggage piece
 * or a LuggageCollider. Checking isPlaying keeps a burst of contacts from restarting the clip.
 */
using UnityEngine;

public class LuggageCollision : MonoBehaviour
{
	public AudioSource LuggageSound;

	void OnCollisionEnter(Collision other)
	{

        if (this.gameObject.tag == "Luggage" || this.gameObject.tag == "PackedLuggage")
        {
            if (other.gameObject.tag == "Luggage" || other.gameObject.tag == "PackedLuggage" || other.gameObject.tag == "LuggageCollider")
            {
                if (!LuggageSound.isPlaying)
                {
                    LuggageSound.Play();
                }
            }    
        }
	}
}
