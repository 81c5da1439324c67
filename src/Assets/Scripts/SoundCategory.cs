// Categories of sounds that AudioController plays; the game names none yet
public enum SoundCategory {
}
