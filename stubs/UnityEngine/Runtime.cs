// Stand-in for the Unity engine's clock, input, physics and frame loop, not the engine itself:
// plain replacements that let the scripts in src/ run, with a fixed 0.02 s frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime => 0.02f;
    public static float time { get; internal set; }
}

public static class Input
{
    // The keys the host holds now, and those held in the frame before.
    public static HashSet<KeyCode> held = new(), heldBefore = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
}

public static class Physics2D
{
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static void Simulate(float step)
    {
        foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
        {
            if (!rb.isKinematic) rb.velocity.y -= 9.81f * rb.gravityScale * step;
            rb.transform.position += (Vector3)(rb.velocity * step);
        }
        var boxes = Object.FindObjectsOfType<Collider2D>();
        var touching = new HashSet<(Collider2D, Collider2D)>();
        foreach (var a in boxes)
            foreach (var b in boxes)
            {
                Vector3 pa = a.transform.position, pb = b.transform.position;
                float dx = (a.size.x + b.size.x) / 2 - Math.Abs(pa.x - pb.x);
                float dy = (a.size.y + b.size.y) / 2 - Math.Abs(pa.y - pb.y);
                if (a == b || dx <= 0 || dy <= 0) continue;
                touching.Add((a, b));
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.Contains((a, b)))
                {
                    // Unity raises collision messages only when at least one of the bodies has a
                    // Rigidbody2D; this stub sends them between any overlapping boxes, static ones
                    // too.
                    if (trigger) a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    else a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                }
                var rb = a.GetComponent<Rigidbody2D>();
                if (trigger || rb == null || rb.isKinematic || b.GetComponent<Rigidbody2D>() != null) continue;
                if (dx < dy)
                {
                    a.transform.position.x += pa.x < pb.x ? -dx : dx;
                    rb.velocity.x = 0;
                }
                else
                {
                    a.transform.position.y += pa.y < pb.y ? -dy : dy;
                    rb.velocity.y = 0;
                }
            }
        contacts = touching;
    }
}

// One frame step for the host, in the engine's order.
public static class Engine
{
    public static void Frame()
    {
        Time.time += Time.deltaTime;
        GameObject[] fresh;
        while ((fresh = GameObject.all.Where(g => g.activeSelf && !g.started).ToArray()).Length > 0)
            foreach (var g in fresh)
            {
                g.started = true;
                g.SendMessage("Start");
            }
        var running = GameObject.all.Where(g => g.activeSelf).ToList();
        running.ForEach(g => g.SendMessage("FixedUpdate"));
        Physics2D.Simulate(Time.deltaTime);
        running.ForEach(g => g.SendMessage("Update"));
        Input.heldBefore = new(Input.held);
        Object.DestroyDue(false);
    }
}
