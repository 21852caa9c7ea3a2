/*
 * ScriptableObject asset that lists trips, each with a money amount, an XP amount and a
 * destination string.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Database", menuName = "Databases/Travels", order = 2)]
public class Travels : ScriptableObject
{
    public List<Viagens> travels;
}

[System.Serializable]
public class Viagens
{
    public int money;
    public int xp;
    public string destiny = string.Empty;
}
