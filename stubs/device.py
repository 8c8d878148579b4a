# Stand-in for the sensor board: a pty, linked here under the name given, writing the last line
# typed with "\r\n" every 20 ms; quiet at the end of input, open until ended.
import os, pty, sys, threading, time

master, slave = pty.openpty()
name = sys.argv[1]
os.symlink(os.ttyname(slave), name)
line = None

def write():
    while True:
        os.write(master, line or b'')
        time.sleep(0.02)

threading.Thread(target=write, daemon=True).start()
try:
    for typed in sys.stdin:
        line = typed.rstrip().encode() + b'\r\n'
    line = None
    threading.Event().wait()
finally:
    os.remove(name)
