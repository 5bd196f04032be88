using System;

/// <summary>
/// With only System imported, Object is System.Object, so any value can serve as id.
/// </summary>
public delegate void IdSpecifiedGameEvent(Object id); // delegate for identification specific events AKA 'Hey, player 4 did this'
public delegate void PlayerBuyItemEvent(string playerId, TruckItem item);
