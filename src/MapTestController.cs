/*
 * Controller subclass whose Start is empty, adding no behaviour.
 */
using UnityEngine;

public class MapTestController : BumboController {
    void Start() {
    }
}
