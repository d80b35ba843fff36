/*
 * Bundles eight public AIBehaviour lists, one per situation name such as left, right, far or near;
 * each list is null until it is assigned.
 */
using System.Collections.Generic;

public class AIIntelligentProperty
{
    public List<AIBehaviour> leftBehaviourList;

    public List<AIBehaviour> leftAwayBehaviourList;

    public List<AIBehaviour> rightBehaviourList;

    public List<AIBehaviour> rightAwayBehaviourList;

    public List<AIBehaviour> farBehaviourList;

    public List<AIBehaviour> nearBehaviourList;

    public List<AIBehaviour> beDfmLeftBehaviourList;

    public List<AIBehaviour> beDfmRightBehaviourList;
}
