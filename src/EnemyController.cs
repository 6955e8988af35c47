using UnityEngine;

/// <summary>
/// The level's enemy; LevelManager enables it once the objective has been read.
/// </summary>
public class EnemyController : MonoBehaviour
{
}
