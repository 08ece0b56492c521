/*
 * A minimal last-in, first-out stack that passes every operation to a private ArrayDeque created
 * in the constructor. push adds at the head of the deque, and pop and peek read from the head, so
 * the element pushed last comes back first. Elements are handled as object.
 */
namespace net.obteren.util {
    [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    public class Stack : java.lang.Object {
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.Signature("Ljava/util/Deque<TT;>;")]
        private java.util.Deque stack;

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 154, 104 })]
        public Stack() {
            this.stack = new java.util.ArrayDeque();
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()TT;")]
        [global::IKVM.Attributes.LineNumberTable(20)]
        public virtual object pop() {
            // ArrayDeque.pop throws NoSuchElementException when the stack is empty, so check
            // isEmpty first or use peek.
            return stack.pop();
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(TT;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 158, 110 })]
        public virtual void push(object o) {
            // ArrayDeque rejects null elements with NullPointerException, so null cannot be
            // pushed.
            stack.push(o);
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(28)]
        public virtual bool isEmpty() {
            return stack.isEmpty();
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()TT;")]
        [global::IKVM.Attributes.LineNumberTable(24)]
        public virtual object peek() {
            // Unlike pop, ArrayDeque.peek returns null on an empty stack instead of throwing, and
            // it leaves the element in place.
            return stack.peek();
        }
    }
}
