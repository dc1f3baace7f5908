/*
 * Binds a GameObject to an Entitas entity and pool. Link stores both and retains the entity with
 * this component as owner. Unlink releases that ownership and clears both fields. Calls must
 * alternate, because linking twice or unlinking twice throws. The extension methods find the
 * component on a GameObject, or add it, before linking.
 */
using System;
using UnityEngine;
using Entitas;

public class EntityLink : MonoBehaviour {

    Entity _entity;
    Pool _pool;

    public Entity entity {
        get { return _entity; }
    }

    public Pool pool {
        get { return _pool; }
    }

    public void Link (Entity entity, Pool pool) {
        if (_entity != null) {
            throw new Exception("EntityLink is already linked to " + _entity + "!");
        }
        _entity = entity;
        _pool = pool;

        _entity.Retain(this);
    }

    public void Unlink () {
        if (_entity == null) {
            throw new Exception("EntityLink is already unlinked!");
        }
        _entity.Release(this);
        _entity = null;
        _pool = null;
    }
}

public static class EntityLinkExtension {

    public static EntityLink GetEntityLink(this GameObject gameObject) {
        return gameObject.GetComponent<EntityLink>();
    }

    public static EntityLink Link(this GameObject gameObject, Entity entity, Pool pool) {
        var entityLink = gameObject.GetEntityLink();
        if (entityLink == null) {
            entityLink = gameObject.AddComponent<EntityLink>();
        }
        entityLink.Link(entity, pool);

        return entityLink;
    }

    public static void Unlink(this GameObject gameObject) {
        gameObject.GetEntityLink().Unlink();
    }
}
