/*
 * Plays once the clip at the Resources path Sounds/ plus the type's name, such as Sounds/BtnClick.
 */
using UnityEngine;

public class UISounds : BaseMonoSinglton<UISounds> {
    public enum UISoundType {
        BtnClick
    }

    public void PlaySound(UISoundType type) {
        GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>("Sounds/" + type));
    }
}
