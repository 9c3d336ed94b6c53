using UnityEngine;

//The sound effects that MusicManagers plays for a winning or a losing spin.
public enum SoundEffects
{
	correctSound,
	WrongSound
}
