/*
 * Callback lists for zero to three typed arguments. Each keeps its delegates in insertion order in
 * a linked list, next to a dictionary that maps each delegate to its node. The dictionary lets Add
 * ignore a delegate that is already present and lets Remove find the node without scanning. Call
 * walks the list from first to last, and the four classes repeat the same logic for different
 * argument counts.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
    // Faster event handling than System.Action since we remove the boxing of value types.

    public class FastAction
    {
        LinkedList<Action> delegates = new LinkedList<Action>();
        Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

        public void Add(Action rhs)
        {
            // Delegates are equal when their target and method match, so subscribing the same
            // method of the same object twice keeps a single entry.
            if(lookup.ContainsKey(rhs)) return;

            // AddLast keeps call order equal to subscription order.
            LinkedListNode<Action> node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action rhs)
        {
            LinkedListNode<Action> node = null;
            // Removing a delegate that was never added does nothing.
            if(lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call()
        {
            // If a callback throws, the walk stops and the callbacks after it are not called.
            LinkedListNode<Action> node = delegates.First;
            while(node != null)
            {
                LinkedListNode<Action> next = node.Next;
                node.Value();
                node = next;
            }   
        }
    }

    /// <summary>
    /// Same as FastAction, with one argument passed unchanged to every callback in subscription
    /// order.
    /// </summary>
    public class FastAction<A>
    {
        LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
        Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

        public void Add(Action<A> rhs)
        {
            // Duplicate delegates are ignored here too, so each subscriber runs once per Call.
            if(lookup.ContainsKey(rhs)) return;

            LinkedListNode<Action<A>> node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A> rhs)
        {
            LinkedListNode<Action<A>> node = null;
            if(lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a)
        {
            LinkedListNode<Action<A>> node = delegates.First;
            while(node != null)
            {
                LinkedListNode<Action<A>> next = node.Next;
                node.Value(a);
                node = next;
            }   
        }
    }

    /// <summary>
    /// Two-argument version, with the same duplicate rule, removal lookup and call order.
    /// </summary>
    public class FastAction<A, B>
    {
        LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
        Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

        public void Add(Action<A, B> rhs)
        {
            if(lookup.ContainsKey(rhs)) return;

            LinkedListNode<Action<A, B>> node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A, B> rhs)
        {
            LinkedListNode<Action<A, B>> node = null;
            if(lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        /// <summary>
        /// Both arguments go to every subscriber in order; any subscriber can see changes an
        /// earlier one made to a reference-type argument.
        /// </summary>
        public void Call(A a, B b)
        {
            LinkedListNode<Action<A, B>> node = delegates.First;
            while(node != null)
            {
                LinkedListNode<Action<A, B>> next = node.Next;
                node.Value(a, b);
                node = next;
            }   
        }
    }

    /// <summary>
    /// Three-argument version of the same list.
    /// </summary>
    public class FastAction<A, B, C>
    {
        LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
        Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

        public void Add(Action<A, B, C> rhs)
        {
            if(lookup.ContainsKey(rhs)) return;

            LinkedListNode<Action<A, B, C>> node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A, B, C> rhs)
        {
            LinkedListNode<Action<A, B, C>> node = null;
            if(lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        /// <summary>
        /// Each subscriber receives all three values, called first to last as added.
        /// </summary>
        public void Call(A a, B b, C c)
        {
            LinkedListNode<Action<A, B, C>> node = delegates.First;
            while(node != null)
            {
                LinkedListNode<Action<A, B, C>> next = node.Next;
                node.Value(a, b, c);
                node = next;
            }   
        }
    }
}
