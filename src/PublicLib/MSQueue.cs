/*
 * Holds a linked list of nodes that begins with a placeholder node. The first real value is
 * therefore the node after head, and an empty queue has head and tail on the same node with no
 * successor. Producers link new nodes after tail and then move tail forward; consumers move head
 * forward one node, and the node they take becomes the new placeholder. Each pointer carries a
 * stamp that rises by one on each swap, and each swap goes through CompareAndSwap, which tests
 * node and stamp together under a lock on the queue instance.
 */
using System;
using System.Threading;

namespace PublicLib {
    /// <summary>
    /// lock free queue，线程安全的消息队列
    /// 使用时必须遵守的规则：
    /// 1， 必须deque操作之后才能clear，也就是在deque的返回值为空时调用clear
    /// 2， 否则调用clear时将会有数据丢失
    /// </summary>
    public class MSQueue<T> {
        public MSQueue() {
            Node temp = new Node();
            head = new CountedPointer(temp, 0);
            tail = new CountedPointer(temp, 0);
        }

        CountedPointer head, tail;

        private struct CountedPointer {
            public CountedPointer(CountedPointer p) {
                this.Node = p.Node;
                this.Stamp = p.Stamp;
            }
            public CountedPointer(Node p, long c) {
                this.Node = p;
                this.Stamp = c;
            }

            public long Stamp;
            public Node Node;
        }

        /// <summary>
        /// Replaces a with c only when a still holds b's node and stamp; a false result means
        /// another thread moved the pointer first, and the caller's loop must read again.
        /// </summary>
        private bool CompareAndSwap(ref CountedPointer a, CountedPointer b, CountedPointer c) {
            lock (this) {
                if (a.Node == b.Node && a.Stamp == b.Stamp) {
                    a = c;
                    return true;
                }
                return false;
            }
        }

        private class Node {
            public T Value;
            public CountedPointer Next;
        }
        /// <summary>
        /// this operation can only be called after deque returns false
        /// </summary>
        public bool isNull {
            get {
               return this.Count == 0;
            }
        }

        /// <summary>
        /// the accurate count of the consumer thread
        /// </summary>
        public int Count {
            get { return _count; }
        }
        
        /// <summary>
        /// this contains operation can only be called after deque returns false
        /// </summary>
        public bool contains(T value) {
            // The walk stops at tail's node after testing it: with one queued value A, head on the
            // placeholder and tail on A, only A is tested; null values are skipped rather than
            // compared.
            var p = head.Node;
            CountedPointer t = tail;
            while (p != null && p != t.Node) {
                p = p.Next.Node;
                if (p != null && p.Value != null && p.Value.Equals(value)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// return true if got a node from the call
        /// </summary>
        public bool deque(ref T t) {
            CountedPointer p;
            while (true) {
                p = head;
                CountedPointer n = p.Node.Next;
                CountedPointer t1 = tail;
                // Rechecking the stamp discards a snapshot in which head moved between reading it
                // and reading its successor.
                if (p.Stamp == head.Stamp) {
                    if (p.Node == t1.Node) {
                        if (n.Node == null) {
                            t = default(T);
                            return false;
                        }
                        else {
                            // Head and tail share a node but a successor exists, so an enqueue
                            // linked a node without moving tail yet; moving it here lets the loop
                            // continue.
                            CompareAndSwap(ref tail, t1, new CountedPointer(n.Node, t1.Stamp + 1));
                        }
                    }
                    else if (n.Node != null) {
                        // The value is read before the swap, because once head has moved another
                        // consumer may take that node as its placeholder.
                        t = n.Node.Value;
                        if (CompareAndSwap(ref head, p, new CountedPointer(n.Node, p.Stamp + 1))) {
                            break;
                        }
                    }
                }
            }
            Interlocked.Decrement(ref _count);
            return true;
        }

        public void enqueue(T t) {
            Node n = new Node();
            n.Value = t;
            while (true) {
                var tailCopy = tail;
                // Succeeds only while the last node's Next is still empty with stamp 0, as a fresh
                // node's is; otherwise another producer linked first.
                if (CompareAndSwap(ref tailCopy.Node.Next, new CountedPointer(null, 0), new CountedPointer(n, tailCopy.Node.Next.Stamp + 1))) {
                    // A failure here is left alone, because another thread has already moved tail.
                    CompareAndSwap(ref tail, tailCopy, new CountedPointer(n, tailCopy.Stamp + 1));
                    Interlocked.Increment(ref _count);
                    return;
                }
                var next = tailCopy.Node.Next;
                if (next.Node != null) {
                    // Tail lags behind a node that is already linked, so it is moved on before the
                    // next try.
                    CompareAndSwap(ref tail, tailCopy, new CountedPointer(next.Node, tailCopy.Stamp + 1));
                }
            }
        }

        /// <summary>
        /// Head is set onto tail's node, so every node before it is dropped and that node becomes
        /// the placeholder; both stamps restart at 0.
        /// </summary>
        public void clear() {
            Interlocked.Exchange(ref _count, 0);
            head = new CountedPointer(tail.Node, 0);
            tail = new CountedPointer(this.tail.Node, 0);
        }
        private int _count = 0;
    }

}
