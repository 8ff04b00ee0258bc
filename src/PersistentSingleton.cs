/*
 * SingletonGameObject variant whose instance object also survives scene loads.
 */
using UnityEngine;

public class PersistentSingleton<T> : SingletonGameObject<T> where T : SingletonGameObject<T> {
   
    public override void Awake() {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
