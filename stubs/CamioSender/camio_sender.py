#!/usr/bin/env python3
# Stand-in for the CAMIO server (test tool, not product code): connects to the CAMIO ingest's
# port, sends each BMML file given, then a <hello> heartbeat every INTERVAL seconds, and sends
# the files again whenever the service asks (<request>runningOrder</request>).
# Usage: camio_sender.py HOST PORT INTERVAL FILE.bmml [FILE.bmml ...]
import socket, sys, threading, time

host, port, interval, files = sys.argv[1], int(sys.argv[2]), float(sys.argv[3]), sys.argv[4:]
conn = socket.create_connection((host, port))
lock = threading.Lock()

def send(data):
    with lock:
        conn.sendall(data)

def send_files():
    for name in files:
        send(open(name, 'rb').read())
        print('sent', name, flush=True)

def listen():
    while True:
        data = conn.recv(4096)
        if not data:
            return
        print('request:', data.decode().strip(), flush=True)
        if b'</request>' in data:
            send_files()

threading.Thread(target=listen, daemon=True).start()
send_files()
while True:
    send(b'<hello>camio</hello>')
    time.sleep(interval)
