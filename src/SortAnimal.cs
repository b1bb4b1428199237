/*
 * Target scale of the animal copy that AnimalsSortGame flies into an area.
 */
using UnityEngine;

public class SortAnimal : MonoBehaviour
{
    public float _scale;
}
