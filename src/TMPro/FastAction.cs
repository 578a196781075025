/*
 * Keeps an ordered list of callbacks and a dictionary from each callback to its list node, so Add
 * can reject duplicates and Remove can find the node without scanning the list. The four classes
 * repeat the same design for zero, one, two and three arguments. Call walks the list in insertion
 * order and passes its arguments to each callback. Because Add skips a delegate that is already
 * present, each registered delegate runs once per Call, and one Remove unregisters it fully.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
    // Kind of delegate FastAction wrapper
    // A small wrapper around a linked list of delegates with a lookup for fast add and remove.
    #region TMPro_FastAction
    public class FastAction
    {
        /// <summary>
        /// The list holds the call order, and lookup maps each registered delegate to its node. Add
        /// and Remove always change both together, so they stay in step.
        /// </summary>
        LinkedList<Action> delegates = new LinkedList<Action>();
        Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

        public void Add(Action rhs)
        {
            // The dictionary compares delegates by equality, so adding an equal handler a second
            // time changes nothing.
            if (lookup.ContainsKey(rhs))
                return;
            // AddLast returns the new node, which is stored so Remove can unlink it directly.
            LinkedListNode<Action> result = delegates.AddLast(rhs);
            lookup[rhs] = result;
        }

        public void Remove(Action rhs)
        {
            LinkedListNode<Action> node;
            // A delegate that was never added, or was already removed, is ignored without error.
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                // Removing by node is constant time, where removing by value would search the
                // list.
                delegates.Remove(node);
            }
        }

        public void Call()
        {
            // Next is read only after each callback returns, so a callback appended during Call is
            // reached in the same pass.
            for (LinkedListNode<Action> curr = delegates.First; curr != null; curr = curr.Next)
                curr.Value();
        }
    }

    public class FastAction<A>
    {
        LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
        Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

        /// <summary>
        /// Same add rules as the parameterless version: a duplicate is ignored and new delegates go
        /// to the end.
        /// </summary>
        public void Add(Action<A> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;
            LinkedListNode<Action<A>> result = delegates.AddLast(rhs);
            lookup[rhs] = result;
        }

        public void Remove(Action<A> rhs)
        {
            LinkedListNode<Action<A>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a)
        {
            // Each callback receives the same argument, in the order the callbacks were added.
            for (LinkedListNode<Action<A>> curr = delegates.First; curr != null; curr = curr.Next)
                curr.Value(a);
        }
    }

    public class FastAction<A, B>
    {
        LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
        Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

        /// <summary>
        /// Same add rules as the parameterless version, for two-argument callbacks.
        /// </summary>
        public void Add(Action<A, B> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;
            LinkedListNode<Action<A, B>> result = delegates.AddLast(rhs);
            lookup[rhs] = result;
        }

        public void Remove(Action<A, B> rhs)
        {
            LinkedListNode<Action<A, B>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b)
        {
            // Both arguments are passed unchanged to every callback in insertion order.
            for (LinkedListNode<Action<A, B>> curr = delegates.First; curr != null; curr = curr.Next)
                curr.Value(a, b);
        }
    }

    public class FastAction<A, B, C>
    {
        LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
        Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

        /// <summary>
        /// Same add rules as the parameterless version, for three-argument callbacks.
        /// </summary>
        public void Add(Action<A, B, C> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;
            LinkedListNode<Action<A, B, C>> result = delegates.AddLast(rhs);
            lookup[rhs] = result;
        }

        public void Remove(Action<A, B, C> rhs)
        {
            LinkedListNode<Action<A, B, C>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b, C c)
        {
            // All three arguments are passed unchanged to every callback in insertion order.
            for (LinkedListNode<Action<A, B, C>> curr = delegates.First; curr != null; curr = curr.Next)
                curr.Value(a, b, c);
        }
    }
    #endregion
}
