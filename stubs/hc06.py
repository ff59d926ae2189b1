#!/usr/bin/env python3
"""Stand-in for the HC-06 Bluetooth module on the training board.

Usage: hc06.py PORT. It listens on 127.0.0.1:PORT; while linked it sends, about every 100 ms, the
markers of its four slots (1, 2, 4, 8), e.g. CHECK1*5*CHECK2**CHECK4**CHECK8** for card 5 on slot 1.
Lines typed on its input: "SLOT CARD" places a card (e.g. "1 23"), "SLOT -" takes it off, and any
other line (a tap code such as A3C) is sent once. What it is sent ("r") is ignored.
"""
import socket
import sys
import threading
import time

slots = {"1": "", "2": "", "4": "", "8": ""}
taps = []
lock = threading.Lock()


def read_input():
    for line in sys.stdin:
        words = line.split()
        with lock:
            if len(words) == 2 and words[0] in slots:
                slots[words[0]] = "" if words[1] == "-" else words[1]
            elif len(words) == 1:
                taps.append(words[0])


def serve(conn):
    conn.settimeout(0)
    while True:
        try:
            if conn.recv(100) == b"":
                return
        except BlockingIOError:
            pass
        with lock:
            message = "".join(taps) + "".join(f"CHECK{s}*{c}*" for s, c in slots.items()) + "\r\n"
            taps.clear()
        conn.sendall(message.encode())
        time.sleep(0.1)


def main():
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", int(sys.argv[1])))
    server.listen(1)
    threading.Thread(target=read_input, daemon=True).start()
    print("HC-06 listening on", server.getsockname()[1], flush=True)
    while True:
        conn, _ = server.accept()
        print("linked", flush=True)
        try:
            serve(conn)
        except OSError:
            pass
        conn.close()
        print("unlinked", flush=True)


if __name__ == "__main__":
    main()
