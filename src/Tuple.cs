/*
 * Two values fixed at construction, read back through First and Second.
 */
using UnityEngine;

public class Tuple<T0, T1> {
    T0 t0;
    T1 t1;
    public Tuple(T0 t0, T1 t1) {
        this.t0 = t0;
        this.t1 = t1;
    }
    public T0 First() { return t0; }
    public T1 Second() { return t1; }
}
