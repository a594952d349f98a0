/*
 * An event with no behaviour: its coroutine ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CavernEvent__Default : CavernEvent
{
    protected override IEnumerator EventBehaviour()
    {
        yield break;
    }

}
