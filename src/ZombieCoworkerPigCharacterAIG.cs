/*
 * Pig AI variant with its own private event dictionary and its own add, remove and trigger
 * helpers. The base class's private dictionary and helpers are separate members, so events
 * registered by the base AddEvent go only into the base dictionary. Everything else is inherited
 * unchanged.
 */
using System.Collections.Generic;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(ZombieCoworkerPig))]
public class ZombieCoworkerPigCharacterAIG : ZombieCoworkerPigCharacterAI, IFindTarget
{
    private Dictionary<DelegateEvent, UnityAction> actionDictionary = new Dictionary<DelegateEvent, UnityAction>();

    private void AddEventListener(DelegateEvent type, UnityAction action)
    {
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] += action;
        else actionDictionary.Add(type, action);
    }
    private void RemoveEventListener(DelegateEvent type, UnityAction action)
    {
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] -= action;
    }
    private void EventTrigger(DelegateEvent type)
    {
        if (!actionDictionary.ContainsKey(type)) { return; }
        actionDictionary[type]?.Invoke();
    }
}
